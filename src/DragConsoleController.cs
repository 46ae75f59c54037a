using UnityEngine;
using UnityEngine.Events;

public class DragConsoleController : MonoBehaviour
{
    public bool showGuide;
    public StickmanArcherCharacter archerCharacter;
    /// <summary>
    /// Raised with speed, launcher space and direction.
    /// </summary>
    public UnityEvent<float, float, Vector3> onShootable;

    Vector3 pressPosition;
    bool isPressed = false;

    // A press followed by a release of the mouse is a shot.
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            pressPosition = Input.mousePosition;
            isPressed = true;
        }

        if (Input.GetMouseButtonUp(0) && isPressed)
        {
            isPressed = false;
            // Pulled back like a bow string, the arrow goes opposite the drag: launcher space is how far
            // the string is pulled on the screen, speed is that pull in world units.
            Vector2 drag = pressPosition - Input.mousePosition;
            Vector2 pull = Camera.main.ScreenToWorldPoint(pressPosition) - Camera.main.ScreenToWorldPoint(Input.mousePosition);
            float speed = pull.magnitude;
            Vector3 direction = pull.normalized;
            onShootable.Invoke(speed, drag.magnitude, direction);
            archerCharacter.archer.shoot(speed, direction);
        }
    }
}
