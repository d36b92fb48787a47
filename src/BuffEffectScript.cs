/*
 * Shows this sprite while a trigger tagged EnemyBuff overlaps it and hides it again when that
 * trigger leaves, by changing only the alpha of the SpriteRenderer color.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffEffectScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("EnemyBuff"))
        {
            Color tmp = gameObject.GetComponent<SpriteRenderer>().color;
            // Only alpha is changed, so the sprite's RGB tint is kept and reused on the next
            // enter.
            tmp.a = 0f; 
            gameObject.GetComponent<SpriteRenderer>().color = tmp; 
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("EnemyBuff"))
        {
            Color tmp = gameObject.GetComponent<SpriteRenderer>().color;
            tmp.a = 200f;
            gameObject.GetComponent<SpriteRenderer>().color = tmp; 
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
