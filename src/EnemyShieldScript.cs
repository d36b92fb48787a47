/*
 * A shield-bearing enemy that reuses the base walking, attacking and death logic through
 * base.Update but replaces damage handling and the attack itself. Fire only hurts it from below,
 * lightning damages it without the flash, and its attack only sets the Idle animation flag.
 */
using UnityEngine;

public class EnemyShieldScript : EnemyScript
{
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

    public override void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("FireAttack"))
        {
            // Fire counts only when it is lower than the enemy. An enemy at y = -2 takes 5 from
            // fire at y = -3, while fire at y = -1 just plays the metal sound.
            if (collision.gameObject.GetComponent<Transform>().position.y < gameObject.GetComponent<Transform>().position.y)
            {
                Health -= 5;
                Deathmode = "Fire";
                GameObject.FindObjectOfType<AudioManager>().Play("Scream");
            }
            else
                GameObject.FindObjectOfType<AudioManager>().Play("Dull Metal");
        }

        if (collision.gameObject.tag.Equals("LightningAttack"))
        {
            Health -= 2;
            Deathmode = "Lightning";
            GameObject.FindObjectOfType<AudioManager>().Play("Scream");
        }

        if (collision.gameObject.tag.Equals("Ultimate"))
        {
            Health = -10;
            Deathmode = "Regular";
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
    }
    /// <summary>
    /// The base StartAbility invokes this by name on a timer, so a shield soldier in contact
    /// repeatedly sets Idle and spawns no attack.
    /// </summary>
    public override void EnemyAttack()
    {
        animator.SetBool("Idle", true);
    }
    private void Update()
    {
        base.Update();
    }
}
