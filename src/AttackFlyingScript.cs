using UnityEngine;

public class AttackFlyingScript : MonoBehaviour
{
    public GameObject Attack;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // On touching the egg or ground, the attack spawns where this object is, then this object
        // is removed.
        if (collision.gameObject.name.Equals("Egg") || collision.gameObject.name.Equals("Ground"))
        {
            Vector3 spawnPosition = new Vector3(this.transform.position.x, this.transform.position.y, 0);
            Instantiate(Attack, spawnPosition, Quaternion.identity);
            Destroy(this.gameObject);

        }
    }


    // Update is called once per frame
    void Update()
    {

    }
}
