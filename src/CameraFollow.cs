/*
 * Each physics step moves the camera part of the way toward the target position plus offset, so it
 * trails smoothly.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    public Transform target;
    public Vector3 offset;
    public float smoothSpeed = 10f;

    private void FixedUpdate() 
    {
        
        Vector3 desiredLoc = target.position + offset;
        // The step fraction is smoothSpeed times frame time, for example 10 × 0.02 = 0.2, covering
        // a fifth of the remaining gap.
        Vector3 smoothedCamera = Vector3.Lerp(transform.position, desiredLoc, smoothSpeed * Time.deltaTime);
        transform.position = smoothedCamera;
    }
}
