/*
 * Base walking enemy that moves horizontally toward x = 0 until it touches the Egg or a barrier,
 * then stops and attacks on a repeating timer. Trigger contacts with attack objects lower Health
 * and record the damage type in Deathmode. Update reads the flags set by the collision and trigger
 * callbacks to walk, start attacks, or, once Health is zero, play the matching death animation,
 * fade and remove the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    public float MoveSpeed = 1f;
    public bool EggInRange;
    public float AttackDelay = 1f;
    public float AttackWait = 1f;
    public bool Attacking = false;
    public bool FaceLeft = false;
    public float PoisonDelay = 0.6f;
    /// <summary>
    /// Counts poison ticks so the cough sound plays only on the first one.
    /// </summary>
    private int poisonCount;
    public bool Poisoned;
    /// <summary>
    /// Added on entering an EnemyBuff trigger and taken off on leaving it; with MoveSpeed 1 the
    /// enemy walks at 2.5 inside the area and at 1 again after.
    /// </summary>
    public float BuffStrength = 1.5f;
    public float FlippedScaleX;
    public float CurrentScaleY;
    public float BuffAreaAdjustment;
    /// <summary>
    /// Set by the last hit. Update maps "Fire", "Lightning" and "Regular" to death animations, and
    /// any other value sets none.
    /// </summary>
    public string Deathmode;
    public int Health;
    public float FadeSpeed;
    public bool Damaged = false;
    public bool BarrierInRange;
    public GameObject BarrierExist;
    public GameObject Attack;
    /// <summary>
    /// Colour cached at Start; while dead, Update lowers its alpha and writes it back each frame.
    /// </summary>
    public Color tmp;
    public Animator animator;

    void Start()
    {
        tmp = gameObject.GetComponent<SpriteRenderer>().color;
        Health = 5;
        if (gameObject.transform.position.x > 0)
        {
            CurrentScaleY = gameObject.transform.localScale.y;
            FlippedScaleX = gameObject.transform.localScale.x * -1;
            gameObject.transform.localScale = new Vector3(FlippedScaleX, CurrentScaleY, 0);
            FaceLeft = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("EnemyBuff"))
        {
            MoveSpeed -= BuffStrength;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name.Equals("Egg"))
        {
            EggInRange = true;
        }
        if (collision.gameObject.tag == ("Barrier"))
        {
            BarrierInRange = true;
            BarrierExist = collision.gameObject;
        }
    }

    /// <summary>
    /// Each tag is checked on its own. Fire removes 5, enough to kill a 5-health enemy in one hit,
    /// and Lightning removes 2 and flashes. Poison starts a delayed 1-point tick, and Ultimate sets
    /// Health to -10 whatever it was.
    /// </summary>
    public virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("FireAttack"))
        {
            Health -= 5;
            Deathmode = "Fire";
            GameObject.FindObjectOfType<AudioManager>().Play("Scream");
        }

        if (collision.gameObject.tag.Equals("LightningAttack"))
        {
            StartCoroutine(LightningDamage());
            Health -= 2;
            Deathmode = "Lightning";
            GameObject.FindObjectOfType<AudioManager>().Play("Scream");
        }
        if (collision.gameObject.tag.Equals("EnemyBuff"))
        {
            MoveSpeed += BuffStrength;
        }
        if (collision.gameObject.tag.Equals("Poison"))
        {
            Poisoned = true;
            if (Poisoned == true)
            {
                StartCoroutine(PoisonDamage());
            }
        }
        if (collision.gameObject.tag.Equals("Ultimate"))
        {
            Health = -10;
            Deathmode = "Regular";
        }
    }

    /// <summary>
    /// Flashes the sprite for 0.1 s, then after PoisonDelay removes 1 health, so with the default
    /// delay the damage lands 0.7 s after contact. Each entry into a Poison trigger starts its own
    /// tick.
    /// </summary>
    public IEnumerator PoisonDamage()
    {
        if (poisonCount < 1)
        {
            GameObject.FindObjectOfType<AudioManager>().Play("Poison Cough");
        }
        Poisoned = false;
        poisonCount++;
        GetComponent<SpriteRenderer>().color = new Color(0, 255, 0);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().color = new Color(255, 255, 255);
        yield return new WaitForSeconds(PoisonDelay);
        Health -= 1;
        Deathmode = "Regular";
    }
    public IEnumerator LightningDamage()
    {
        Damaged = false;
        GetComponent<SpriteRenderer>().color = new Color(255, 0, 255);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().color = new Color(255, 255, 255);
    }

    /// <summary>
    /// The first EnemyAttack comes AttackWait seconds later and repeats every AttackDelay; with
    /// both at 1, attacks land at 1, 2 and 3 s until CancelInvoke.
    /// </summary>
    public virtual void StartAbility()
    {
        if (EggInRange == true || BarrierInRange == true)
        {
            InvokeRepeating("EnemyAttack", AttackWait, AttackDelay);
        }
    }

    public virtual void EnemyAttack()
    {
        var PositionAdjust = new Vector3(transform.position.x, transform.position.y, 0);
        Instantiate(Attack, PositionAdjust, Quaternion.identity);
        GameObject.FindObjectOfType<AudioManager>().Play("SwordAttack");
    }

    public void Update()
    {
        if (Health <= 0)
        {
            // Runs every frame while dead. Turning off the collider stops further hits and
            // contacts, and both the script and the object are scheduled for removal after 1.5 s.
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            Destroy(this, 1.5f);
            switch (Deathmode)
            {
                case "Fire":
                    animator.SetBool("Death", true);
                    break;

                case "Lightning":
                    animator.SetBool("LightningDeath", true);
                    break;

                case "Regular":
                    animator.SetBool("RegularDeath", true);
                    break;                    
            }
            // Zero speed keeps the walking code below from moving the corpse.
            MoveSpeed = 0;
            Destroy(gameObject, 1.5f);
            tmp.a -= Time.deltaTime * FadeSpeed;
            gameObject.GetComponent<SpriteRenderer>().color = tmp;
            CancelInvoke();
        }
        // A destroyed barrier sends no collision exit, so the flag is cleared here once the barrier
        // it touched is gone.
        if (BarrierExist == null)
        {
            BarrierInRange = false; 
        }
        // Touching neither target stops any repeating attack and clears Attacking, so a later
        // contact starts a fresh attack cycle.
        if (EggInRange == false && BarrierInRange == false)
        {
            CancelInvoke();
            animator.SetBool("Attacking", false);
            Attacking = false;
            if (FaceLeft == true)
            {
                gameObject.GetComponent<Transform>().Translate(-Vector3.right * Time.deltaTime * MoveSpeed);
            }
            else
            {
                gameObject.GetComponent<Transform>().Translate(Vector3.right * Time.deltaTime * MoveSpeed);
            }
        }
        else
        {
            gameObject.GetComponent<Transform>().Translate(0, 0, 0);
            // Attacking keeps StartAbility from running every frame, which would stack
            // InvokeRepeating schedules.
            if (Attacking == false)
            {
                animator.SetBool("Attacking", true);
                StartAbility();
                Attacking = true;
            }
        }
    }
}
