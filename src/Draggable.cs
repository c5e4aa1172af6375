/*
 * Lets the mouse drag this 2D object: a click on its collider records the grab offset, and while
 * the button is held the object follows the cursor keeping that offset.
 */
using UnityEngine;

public class Draggable : MonoBehaviour
{
    private float startPosX;
    private float startPosY;

    private bool dragging;

    void Update()
    {
        onMouseDown();
        onMouseUp();

        if (dragging)
        {
            print("Yoink.");
            var mousePos = Input.mousePosition;
            mousePos = Camera.main.ScreenToWorldPoint(mousePos);
            // The two-argument Vector3 sets z to 0.
            transform.position = new Vector3(mousePos.x - startPosX, mousePos.y - startPosY);
        }

        if (!dragging)
        {
            print("UnYoinked.");
        }
    }

    void onMouseDown()
    {
        if (Input.GetMouseButtonDown(0))
        {
            var mousePos = Input.mousePosition;
            mousePos = Camera.main.ScreenToWorldPoint(mousePos);
            Collider2D hit = Physics2D.OverlapPoint(mousePos);
            if (hit != null && hit.gameObject == gameObject)
            {
                // Keeping the offset stops the centre snapping to the cursor; grabbing 0.5 right
                // of centre keeps the object 0.5 left of the cursor.
                startPosX = mousePos.x - transform.position.x;
                startPosY = mousePos.y - transform.position.y;
                dragging = true;
            }
        }
    }

    void onMouseUp()
    {
        if (Input.GetMouseButtonUp(0))
        {
            dragging = false;
        }
    }
}
