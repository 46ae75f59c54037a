/*
 * Each frame, this pushes the object out of the colliders that overlap its own Collider2D. It adds
 * up the penetration offsets of all overlaps and adds the sum to the position, then logs the names
 * of the overlapping colliders.
 */
using UnityEngine;

public class DistanceTest : MonoBehaviour
{
    Collider2D myCollider;
    /// <summary>
    /// -1 sets every bit, so all layers match until Start replaces it.
    /// </summary>
    LayerMask ContactMask = -1;

    void Start()
    {
        myCollider = GetComponent<Collider2D>();
        // Uses the physics collision matrix row for this object's layer, so only layers it would
        // collide with are tested.
        ContactMask = Physics2D.GetLayerCollisionMask(gameObject.layer);
    }

    void Update()
    {
        Vector2 contactDistance = this.contactDistance();
        this.transform.position = this.transform.position + (Vector3)contactDistance;
    }

    private Vector2 contactDistance()
    {
        // OverlapCollider fills at most this many entries, so more than 20 overlaps are silently
        // dropped.
        Collider2D[] colliders = new Collider2D[20];
        ContactFilter2D filter2D = new ContactFilter2D();
        filter2D.useLayerMask = true;
        filter2D.layerMask = this.ContactMask;

        int num = this.myCollider.OverlapCollider(filter2D, colliders);
        Vector2 result = new Vector2(0, 0);
        string debug = string.Empty;
        for (int i = 0; i < num; i++)
        {
            Collider2D col = colliders[i];
            ColliderDistance2D colliderDistance2D = col.Distance(myCollider);
            // A negative distance means the two colliders overlap; pointA - pointB is the offset
            // that carries myCollider's point onto col's point.
            if (colliderDistance2D.distance < 0)
            {
                Vector2 contact = colliderDistance2D.pointA - colliderDistance2D.pointB;
                Debug.DrawLine(colliderDistance2D.pointA, colliderDistance2D.pointB, Color.green, 0.1f);
                // Offsets are summed, so pushes from opposite sides can cancel each other out.
                result += contact;
                debug += "_" + col.transform.name;
            }
        }
        Debug.Log(debug);
        return result;
    }
}
