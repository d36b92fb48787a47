/*
 * An EnemyScript variant that first rises at DigSpeed with the base update skipped. Once its y
 * passes FinishDigPoint it stops digging, clears the Digging animation flag and hands each frame
 * to EnemyScript.Update.
 */
using UnityEngine;

public class EnemyDiggingScript : EnemyScript
{
    public bool Digging = true;
    public float DigSpeed;
    public float FinishDigPoint;
    // Start is called before the first frame update
    void Start()
    {
        tmp = gameObject.GetComponent<SpriteRenderer>().color;
        Health = 5;
        if (transform.position.x > 0)
        {
            CurrentScaleY = transform.localScale.y;
            FlippedScaleX = transform.localScale.x * -1.0f;
            transform.localScale = new Vector3(FlippedScaleX, CurrentScaleY, 0);
            FaceLeft = true;
        }
    }

    // Update is called once per frame
    new void Update()
    {
        // The check comes before the move, so the frame that crosses the point still moves up;
        // nothing here sets Digging back to true.
        if (transform.position.y > FinishDigPoint)
        {
            Digging = false;
            animator.SetBool("Digging", false);
        }

        if (Digging)
        {
            gameObject.GetComponent<Transform>().Translate(Vector3.up * Time.deltaTime * DigSpeed);
        }
        else
        {
            base.Update();
        }

    }
}
