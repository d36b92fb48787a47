using UnityEngine;

public class mouseCursor : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Hides the system cursor so only this object shows the pointer.
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Converting through the main camera places the pointer in world space; Vector2 drops the
        // z so it stays on the sprite plane.
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = mousePos;
    }
}
