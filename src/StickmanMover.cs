using UnityEngine;

public class StickmanMover : MonoBehaviour
{
    Vector3 startPosition;

    /// <summary>
    /// Makes the current position the one it moves from.
    /// </summary>
    public void resetPosition()
    {
        startPosition = transform.position;
    }
}
