using UnityEngine;
using UnityEngine.Events;

public class StickmanArcherController : MonoBehaviour
{
    /// <summary>
    /// Raised when one of its arrows hits something: damage, arrow, collision.
    /// </summary>
    public UnityEvent<float, ArrowController, Collision2D> onArrowHit;

    public void idle()
    {
        GetComponent<Animator>().Play("idle");
    }

    public void die()
    {
        GetComponent<Animator>().Play("die");
    }
}
