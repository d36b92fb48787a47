/*
 * A poison cloud that sways left and right, starts fading after FadeDelay and is removed 4 s after
 * Start. Movement restarts itself through StartMovement, so the sway loops until the object is
 * gone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoisonGasLingerScript : AttackScript
{
    public bool Fade;
    public bool Moveleft = true;
    public float FadeSpeed;
    public float Speed = 0.2f;
    public float FadeDelay;
    public float MoveDelay;

    public override void Start()
    {
        Invoke("SelfDestroy", 4f);
        StartMovement();
        StartCoroutine(FadeOut());
    }

    void SelfDestroy()
    {
        Destroy(gameObject);
    }

    IEnumerator Movement()
    {
        Moveleft = true;
        yield return new WaitForSeconds(MoveDelay);
        Moveleft = false;
        yield return new WaitForSeconds(MoveDelay);
        // With Speed 0.2 and MoveDelay 0.5, each swing covers 0.1 units, so the cloud drifts back
        // and forth around where it spawned.
        StartMovement();

    }
    IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(FadeDelay);
        Fade = true;
    }
    void StartMovement()
    {
        StartCoroutine(Movement());
    }
    void Update()
    {
        if(Moveleft == true)
        {
        gameObject.GetComponent<Transform>().Translate(-Vector3.right * Time.deltaTime * Speed);
        }
        else
        {
            gameObject.GetComponent<Transform>().Translate(Vector3.right * Time.deltaTime * Speed);
        }
        if (Fade == true)
        {
            Color tmp = gameObject.GetComponent<SpriteRenderer>().color;
            // At FadeSpeed 0.5, a fully opaque cloud is clear 2 s after Fade turns on.
            tmp.a -= Time.deltaTime * FadeSpeed;
            gameObject.GetComponent<SpriteRenderer>().color = tmp;
        }
    }
}
