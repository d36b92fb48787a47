using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttackScript : MonoBehaviour
{
    public float LingerTime;
    public float DestroyTime;
    // Start is called before the first frame update
    public virtual void Start()
    {
        // A subclass that overrides Start must call this one, or the sequence never runs.
        StartCoroutine(AttackSequence());
    }

    /// <summary>
    /// After LingerTime the attack stops colliding and hides. It is destroyed DestroyTime later,
    /// e.g. 0.5 + 1 = 1.5 s in total. Needs a BoxCollider2D and a SpriteRenderer.
    /// </summary>
    public IEnumerator AttackSequence()
    {
        yield return new WaitForSeconds(LingerTime);
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSeconds(DestroyTime);
        Destroy(this.gameObject);
    }



    // Update is called once per frame
    void Update()
    {
        
    }
}
