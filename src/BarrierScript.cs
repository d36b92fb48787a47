/*
 * Ice barrier that is worn down by triggers tagged "EnemyAttack". Each hit plays a sound and
 * particles, lowers health by one and moves the sprite to the next stage. Update destroys the
 * barrier once health reaches zero.
 */
using UnityEngine;

//behaviour of the ice barrier. when shot, lose health and change sprites
public class BarrierScript : MonoBehaviour
{
    public int health = 5;
    public int BarrierNewStage = 3;
    public ParticleSystem OnHitParticle;
    public GameObject BarrierSprite;
    public Sprite[] BarrierSpriteStages;

    private void Awake()
    {
        
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name.Equals("Ground"))
        {
            Vector3 spawnPosition = new Vector3(this.transform.position.x, this.transform.position.y, 0);

        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "EnemyAttack") {
            FindObjectOfType<AudioManager>().Play("Ice Breaking");
            OnHitParticle.Play();
            // Health and stage move together. With the defaults 5 and 3, the first hit leaves
            // health at 4 and shows BarrierSpriteStages[4].
            health--;
            BarrierNewStage++;
            BarrierSprite.GetComponent<SpriteRenderer>().sprite = BarrierSpriteStages[BarrierNewStage];
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (health <= 0)
        {
            Destroy(this.gameObject);
        }
    
    }
}
