/*
 * Falling ice projectile checked through its trigger. Hitting the egg removes it; hitting the
 * ground removes it and spawns Ices where it landed.
 */
using UnityEngine;

public class IceBarrierScript : MonoBehaviour
{
    public float velY = 5f;
    float velX;
    public GameObject Ices;
    Rigidbody2D rb;
    public float DeflectedForce = 50.0f;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        
        if (collision.gameObject.name.Equals("Egg"))
        {
            Destroy(this.gameObject);
        }

        if (collision.gameObject.name.Equals("Ground"))
        {
            Destroy(this.gameObject);
            Explosion();
        }
    }

    void Explosion()
    {
        Vector3 spawnPosition = new Vector3(this.transform.position.x, this.transform.position.y, 0);
        Instantiate(Ices, spawnPosition, Quaternion.identity);
    }

    void Update()
    {
        // Velocity is overwritten every frame, so other forces cannot change the fall. velX is
        // never assigned and stays 0.
        rb.velocity = new Vector2(velX, -velY);
    }
}
