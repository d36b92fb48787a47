/*
 * A flying enemy that spawns tilted 18 degrees one way or the other, glides forward while sinking
 * and levelling out, and drops one attack when it crosses a band of x positions. It takes health,
 * damage triggers and Deathmode from the base class. Its own Update moves it without ever checking
 * EggInRange or BarrierInRange.
 */
using UnityEngine;

public class EnemyFlyingScript : EnemyScript
{
    public float LeftRange = -1f;
    public float RightRange = 1f;
    public float DownSpeed = 6f;
    public float RotateSpeed = 6f;

    void Start()
    {
        tmp = gameObject.GetComponent<SpriteRenderer>().color;
        Health = 4;
        if (gameObject.transform.position.x > 0)
        {
            CurrentScaleY = gameObject.transform.localScale.y;
            FlippedScaleX = gameObject.transform.localScale.x * -1;
            gameObject.transform.localScale = new Vector3(FlippedScaleX, CurrentScaleY, 0);
            FaceLeft = true;
            Vector3 newrot = gameObject.transform.rotation.eulerAngles;
            // Spawned right of centre and mirrored, it tilts by +18 degrees; the left-side branch
            // uses the opposite tilt of -18.
            newrot.z = 18;
            gameObject.transform.rotation = Quaternion.Euler(newrot);
        }
        else
        {
            Vector3 newrot = gameObject.transform.rotation.eulerAngles;
            newrot.z = -18;
            gameObject.transform.rotation = Quaternion.Euler(newrot);
        }
        }
    /// <summary>
    /// Drops the Attack prefab once at the current position, with no range check, repeat or sound,
    /// unlike the base version.
    /// </summary>
    public override void StartAbility()
    {
        var PositionAdjust = new Vector3(transform.position.x, transform.position.y, 0);
        Instantiate(Attack, PositionAdjust, Quaternion.identity);
    }

    void Update()
    {
        // Both values drop by one per second together until DownSpeed reaches zero. With the
        // defaults of 6, after 2 s the flyer sinks at 4 units per second and turns at 4, and after
        // about 6 s it flies level.
        if (DownSpeed > 0)
        {
            DownSpeed -= Time.deltaTime;
            RotateSpeed -= Time.deltaTime;
        }
        if (Health <= 0)
        {
            MoveSpeed = 15;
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
            // While dead, this spin adds to the -1 turn applied below, so a left-facing corpse
            // turns at a net 9 × RotateSpeed degrees per second.
            if (FaceLeft == true)
            {
                gameObject.GetComponent<Transform>().Rotate(0f, 0f, 10f * Time.deltaTime * RotateSpeed);
            }
            else
            {
                gameObject.GetComponent<Transform>().Rotate(0f, 0f, -10f * Time.deltaTime * RotateSpeed);
            }
            // MoveSpeed was set to 15 above and the movement block below still runs, so the corpse
            // shoots forward while fading until it is removed after 1 s.
            Destroy(gameObject, 1f);
            tmp.a -= Time.deltaTime * FadeSpeed;
            gameObject.GetComponent<SpriteRenderer>().color = tmp;
        }
        if (FaceLeft)
        {
            gameObject.GetComponent<Transform>().Translate(-Vector3.right * Time.deltaTime * MoveSpeed);
            gameObject.GetComponent<Transform>().Translate(-Vector3.up * Time.deltaTime * DownSpeed);
            gameObject.GetComponent<Transform>().Rotate(0f, 0f, -1f * Time.deltaTime * RotateSpeed);
        }
        else
        {
            gameObject.GetComponent<Transform>().Translate(Vector3.right * Time.deltaTime * MoveSpeed);
            gameObject.GetComponent<Transform>().Translate(-Vector3.up * Time.deltaTime * DownSpeed);
            gameObject.GetComponent<Transform>().Rotate(0f, 0f, 1f * Time.deltaTime * RotateSpeed);
        }
        // Nothing in this Update clears Attacking, so each flyer attacks at most once.
        if (transform.position.x > LeftRange && transform.position.x < RightRange && Health > 0 && Attacking == false)
        {
            StartAbility();
            Attacking = true;
        }
    }
}
