/*
 * Shakes the object around its starting local position for ShakeTime seconds whenever an object
 * tagged "LightningAttack" exists, then puts it back.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    private bool IsShaking = false;
    public float ShakeTime = 0.0f;
    private float InitialShakeTime;
    public float ShakeMagnitude = 0.0f;
    public Vector3 InitialPosition;
    public GameObject lightning;
    public GameObject iceProjectile;

    void Start()
    {
        InitialPosition = transform.localPosition;
        InitialShakeTime = ShakeTime;
    }

    void Update()
    {
        // The search runs every frame, so while lightning exists the shake restarts right after
        // each reset.
        lightning = GameObject.FindGameObjectWithTag("LightningAttack");
        if (lightning != null)
        {
            IsShaking = true;
        }

        if(IsShaking == true)
        {
            // insideUnitSphere scaled by ShakeMagnitude keeps every offset within ShakeMagnitude
            // of the rest position, and a magnitude of 0 gives no movement.
            transform.localPosition = InitialPosition + Random.insideUnitSphere * ShakeMagnitude;
            ShakeTime -= Time.deltaTime;

            if(ShakeTime <= 0.0f)
            {
                // ShakeTime is restored from the copy taken in Start, so the next shake lasts the
                // full time again.
                ShakeTime = InitialShakeTime;
                transform.localPosition = InitialPosition;
                IsShaking = false;
            }
        }
    }
}
