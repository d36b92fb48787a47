/*
 * Projectile that is pushed straight down at velY each frame. When it touches the ground, an
 * enemy, the egg or a barrier, it removes itself and spawns FireAttack 3.5 units below its
 * position.
 */
using UnityEngine;

public class FireballScript : MonoBehaviour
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
        if (collision.gameObject.name.Equals("Ground") || collision.gameObject.tag.Equals("Enemy") || collision.gameObject.tag.Equals("BufferEnemy") || (collision.gameObject.name.Equals("Egg")) || (collision.gameObject.tag.Equals("Barrier")))
        {
            // Destroy takes effect at the end of the frame, so Explosion can still read this
            // object's position.
            Destroy(this.gameObject);
            Explosion();

        }
    }

    void Explosion()
    {
        Vector3 spawnPosition = new Vector3(this.transform.position.x, this.transform.position.y - 3.5f, 0);
        Instantiate(FireAttack, spawnPosition, Quaternion.identity);
    }

    void Update()
    {
        rb.velocity = new Vector2(velX, -velY);
    }
}
