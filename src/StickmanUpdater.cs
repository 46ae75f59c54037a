using UnityEngine;
using UnityEngine.Events;

public class StickmanUpdater : MonoBehaviour
{
    public UnityEvent<float, ArrowController, Collision2D> onArrowHit;
    public UnityEvent onDie;
    public StickmanArcherController stickman;
    public int normalType;
    public bool watchRight;

    public void updateType(int type)
    {
        normalType = type;
    }

    /// <summary>
    /// Faces right with a positive localScale.x, left with a negative one.
    /// </summary>
    public void setWatchRight(bool right)
    {
        watchRight = right;
        Vector3 scale = transform.localScale;
        scale.x = right ? Mathf.Abs(scale.x) : -Mathf.Abs(scale.x);
        transform.localScale = scale;
    }
}
