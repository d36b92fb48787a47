/*
 * Grows the ultimate's sprite by 100 scale units per second on both axes while lowering its colour
 * alpha by FadeSpeed per second; Start runs the inherited AttackSequence.
 */
using UnityEngine;

public class UltimateScript : AttackScript
{
    public float ScaleX;
    public float ScaleY;
    public Color tmp;
    public float FadeSpeed;
    void Start()
    {
        StartCoroutine(AttackSequence());
    }

    void Update()
    {
        ScaleX += Time.deltaTime * 100;
        ScaleY += Time.deltaTime * 100;
        gameObject.transform.localScale = new Vector3(ScaleX, ScaleY, 0);

        tmp.a -= Time.deltaTime * FadeSpeed;
        gameObject.GetComponent<SpriteRenderer>().color = tmp;
    }
}
