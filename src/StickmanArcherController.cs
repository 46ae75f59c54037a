using UnityEngine;
using UnityEngine.Events;

public class StickmanArcherController : MonoBehaviour
{
    /// <summary>
    /// Raised when one of its arrows hits something: damage, arrow, collision.
    /// </summary>
    public UnityEvent<float, ArrowController, Collision2D> onArrowHit;

    /// <summary>
    /// Makes an arrow at the archer's position and launches it.
    /// </summary>
    public void shoot(float speed, Vector3 direction)
    {
        ArrowController arrow = Instantiate(Resources.Load<ArrowController>("Arrow"));
        arrow.transform.position = transform.position;
        arrow.shooter = this;
        arrow.GetComponent<Rigidbody2D>().velocity = direction * speed;
    }

    public void idle()
    {
        GetComponent<Animator>().Play("idle");
    }

    public void die()
    {
        GetComponent<Animator>().Play("die");
    }
}
