/*
 * Gas projectile pushed down at velY every frame. When it touches the ground, an enemy or the egg,
 * it removes itself and spawns FireAttack at its position.
 */
using UnityEngine;

//spawns afro attack at the end of the gas, and gets destroyed after hitting the ground

public class PoisonGasScript : MonoBehaviour
{
    public float velY = 5f;
    float velX;
    public GameObject FireAttack;
    Rigidbody2D rb;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name.Equals("Ground") || collision.gameObject.tag.Equals("Enemy") || collision.gameObject.tag.Equals("BufferEnemy") || (collision.gameObject.name.Equals("Egg")))
        {
            Destroy(this.gameObject);
            // Destroy only marks the object for removal at the end of the frame, so Explosion can
            // still use its transform.
            Explosion();

        }
    }

    void Explosion()
    {
        Vector3 spawnPosition = new Vector3(this.transform.position.x, this.transform.position.y, 0);
        Instantiate(FireAttack, spawnPosition, Quaternion.identity);
    }

    void Update()
    {
        rb.velocity = new Vector2(velX, -velY);
    }
}
