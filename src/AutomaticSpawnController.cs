/*
 * Remembers the object's position at Awake so that setOriginPosition can move it back there later.
 */
using UnityEngine;

public class AutomaticSpawnController : MonoBehaviour
{
    public bool forGuide;
    Vector3 originPosition;

    void Awake()
    {
        originPosition = transform.position;
    }

    public void setOriginPosition()
    {
        transform.position = originPosition;
    }
}
