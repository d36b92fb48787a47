/*
 * Lightning bolt that spawns FireAttack 13 units below itself when it enters the ground, an enemy
 * or the egg. It never removes itself.
 */
using UnityEngine;

public class LightningScript : MonoBehaviour
{
    public GameObject FireAttack;
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name.Equals("Ground") || collision.gameObject.tag.Equals("Enemy") || collision.gameObject.tag.Equals("BufferEnemy") || (collision.gameObject.name.Equals("Egg")))
        {
            Explosion();
        }
    }

    void Explosion()
    {
        Vector3 spawnPosition = new Vector3(this.transform.position.x, this.transform.position.y - 13f, 0);
        Instantiate(FireAttack, spawnPosition, Quaternion.identity);
    }
}
