using UnityEngine;

public class ArrowController : MonoBehaviour
{
    public float damage;
    public StickmanArcherController shooter;

    /// <summary>
    /// Only the first collision counts: the arrow stops colliding once it has hit, so it takes no
    /// part in later overlap tests either.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        Collider2D arrowCollider = GetComponent<Collider2D>();
        if (!arrowCollider.enabled)
            return;
        arrowCollider.enabled = false;

        shooter.onArrowHit.Invoke(damage, this, collision);
        StickmanUpdater target = collision.collider.GetComponentInParent<StickmanUpdater>();
        if (target != null)
            target.onArrowHit.Invoke(damage, this, collision);
    }
}
