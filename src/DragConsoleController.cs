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
}
