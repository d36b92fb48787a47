using UnityEngine;

public class UltGlowRotateScript : MonoBehaviour
{
    public float RotateSpeed;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Turns 10 times RotateSpeed degrees per second about z.
        gameObject.GetComponent<RectTransform>().Rotate(0f, 0f, 10f * Time.deltaTime * RotateSpeed);
    }

}
