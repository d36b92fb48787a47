/*
 * Slides the neck sideways toward the mouse only while the player controller's FollowMouse flag is
 * set. The controller clears that flag while Q is held, so the neck stops with the head.
 */
using UnityEngine;

public class NeckScript : MonoBehaviour
{
    public float speed = 1.5f;
    Vector3 targetPos;
    public GameObject Player;
    public PlayerControllerScript PlayerControllerScript;

    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        PlayerControllerScript = Player.GetComponent<PlayerControllerScript>();
    }
    void Update()
    {
        if (this.PlayerControllerScript.FollowMouse == true)
        {
            // This depth makes ScreenToWorldPoint return a point on the neck's own plane.
            float distance_to_screen = transform.position.z - Camera.main.transform.position.z;
            targetPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance_to_screen);
            targetPos = Camera.main.ScreenToWorldPoint(targetPos);

            Vector3 pos = new Vector3(targetPos.x, transform.position.y, transform.position.z);
            // Lerp by speed × deltaTime closes a fraction of the gap each frame: at speed 1.5 and
            // 60 fps, about 2.5% of the distance.
            transform.position = Vector3.Lerp(transform.position, pos, speed * Time.deltaTime);
        }
    }
}
