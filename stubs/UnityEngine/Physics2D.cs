// Stand-in for the Unity engine: 2D colliders as plain axis-aligned boxes and bodies (queries only, no simulation).
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public Vector2 size = Vector2.one;

        /// <summary>
        /// Fills results with the other enabled colliders on active objects whose box overlaps this one
        /// (and whose layer is in the filter's mask when it is used). Returns how many were written.
        /// </summary>
        public int OverlapCollider(ContactFilter2D filter, Collider2D[] results)
        {
            GetBox(out Vector2 min, out Vector2 max);
            int count = 0;
            foreach (Collider2D other in FindObjectsOfType<Collider2D>())
            {
                if (count >= results.Length) break;
                if (ReferenceEquals(other, this) || !other.enabled) continue;
                if (filter.useLayerMask && (filter.layerMask.value & (1 << other.gameObject.layer)) == 0) continue;
                other.GetBox(out Vector2 oMin, out Vector2 oMax);
                if (overlaps(min, max, oMin, oMax)) results[count++] = other;
            }
            return count;
        }

        /// <summary>
        /// This box is A, other is B. Overlapping: distance is minus the depth on the axis of least
        /// penetration, and pointA - pointB is the shortest move that takes B out of A. Apart: pointA
        /// is A's point nearest B's centre, pointB is B's point nearest pointA.
        /// </summary>
        public ColliderDistance2D Distance(Collider2D collider)
        {
            GetBox(out Vector2 aMin, out Vector2 aMax);
            collider.GetBox(out Vector2 bMin, out Vector2 bMax);
            ColliderDistance2D result = new ColliderDistance2D();

            if (overlaps(aMin, aMax, bMin, bMax))
            {
                // Shortest move of B along each axis: towards + (B's min to A's max) or - (B's max to A's min).
                float rightX = aMax.x - bMin.x, leftX = bMax.x - aMin.x;
                float upY = aMax.y - bMin.y, downY = bMax.y - aMin.y;
                float depthX = Math.Min(rightX, leftX);
                float depthY = Math.Min(upY, downY);
                float midX = (Math.Max(aMin.x, bMin.x) + Math.Min(aMax.x, bMax.x)) / 2f;
                float midY = (Math.Max(aMin.y, bMin.y) + Math.Min(aMax.y, bMax.y)) / 2f;

                if (depthX <= depthY)
                {
                    result.distance = -depthX;
                    bool right = rightX <= leftX;
                    result.pointA = new Vector2(right ? aMax.x : aMin.x, midY);
                    result.pointB = new Vector2(right ? bMin.x : bMax.x, midY);
                }
                else
                {
                    result.distance = -depthY;
                    bool up = upY <= downY;
                    result.pointA = new Vector2(midX, up ? aMax.y : aMin.y);
                    result.pointB = new Vector2(midX, up ? bMin.y : bMax.y);
                }
            }
            else
            {
                Vector2 bCentre = (bMin + bMax) / 2f;
                Vector2 pointA = new Vector2(Mathf.Clamp(bCentre.x, aMin.x, aMax.x), Mathf.Clamp(bCentre.y, aMin.y, aMax.y));
                Vector2 pointB = new Vector2(Mathf.Clamp(pointA.x, bMin.x, bMax.x), Mathf.Clamp(pointA.y, bMin.y, bMax.y));
                result.pointA = pointA;
                result.pointB = pointB;
                result.distance = (pointA - pointB).magnitude;
            }
            return result;
        }

        // Strictly overlapping: boxes that only touch do not.
        static bool overlaps(Vector2 aMin, Vector2 aMax, Vector2 bMin, Vector2 bMax)
        {
            return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y;
        }

        // World box: centre at the transformed offset, size scaled by the absolute world scale.
        private void GetBox(out Vector2 min, out Vector2 max)
        {
            Vector3 centre = transform.TransformPoint(offset);
            Vector3 scale = transform.lossyScale;
            float halfW = Math.Abs(size.x * scale.x) / 2f;
            float halfH = Math.Abs(size.y * scale.y) / 2f;
            min = new Vector2(centre.x - halfW, centre.y - halfH);
            max = new Vector2(centre.x + halfW, centre.y + halfH);
        }
    }

    public struct ColliderDistance2D
    {
        public float distance;
        public Vector2 pointA;
        public Vector2 pointB;
    }

    public struct ContactFilter2D
    {
        public bool useLayerMask;
        public LayerMask layerMask;
    }

    public static class Physics2D
    {
        /// <summary>Every layer collides with every layer.</summary>
        public static int GetLayerCollisionMask(int layer) => -1;
    }

    /// <summary>Holds the velocity it is given; nothing moves the body (no simulation).</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject;

        public Collision2D(Collider2D collider)
        {
            this.collider = collider;
            gameObject = collider != null ? collider.gameObject : null;
        }
    }
}
