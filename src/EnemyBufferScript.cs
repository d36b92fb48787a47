/*
 * An EnemyScript variant that starts with 5 health and mirrors itself when spawned right of x = 0.
 * Its ability spawns the Attack prefab as a child buff area. Each frame it runs the base update,
 * then starts buffing once its x lies between LeftRange and RightRange.
 */
using UnityEngine;

public class EnemyBufferScript : EnemyScript
{
    public GameObject BuffArea;

    [SerializeField]
    public float LeftRange = -1.0f;

    [SerializeField]
    public float RightRange = 1.0f;
    private float BuffMoveSpeed = 10000.0f;

    
    // Start is called before the first frame update
    void Start()
    {
        tmp = gameObject.GetComponent<SpriteRenderer>().color;
        Health = 5;
        
        if (transform.position.x > 0)
        {
            CurrentScaleY = transform.localScale.y;
            // Negating x mirrors the sprite, e.g. a scale x of 1 becomes -1.
            FlippedScaleX = transform.localScale.x * -1.0f;
            transform.localScale = new Vector3(FlippedScaleX, CurrentScaleY,0);
            FaceLeft = true;
        }
    }

    public override void StartAbility()
    {
       Vector3 offsetPosition = new Vector3(transform.position.x, transform.position.y, 0.0f);
        GameObject buffArea = Instantiate(Attack, offsetPosition, Quaternion.identity);
        // Parenting keeps the buff area moving with this enemy; the stored reference lets Update
        // move it once the enemy dies.
        buffArea.transform.parent = this.gameObject.transform;
        BuffArea = buffArea;
    }

    // Update is called once per frame
    new void Update()
    {
 
        base.Update();

        if (Health <= 0)
        {
            // At 10000 units per second the buff area is carried far upward almost at once.
            BuffArea.GetComponent<Transform>().Translate(Vector3.up * Time.deltaTime * BuffMoveSpeed);
        }

         if (transform.position.x > LeftRange && transform.position.x < RightRange)
        {
            animator.SetBool("Buffing", true);
            EggInRange = true;
        }
    }
}
