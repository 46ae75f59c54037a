/*
 * Stands in for a passenger stickman during flight. applyFlight hides the passenger, copies its
 * health, type, facing and position onto the flyer's child StickmanUpdater, and shows this object.
 * The flight ends through onArrowHit, stopFlight or passengerDie. Each of them hides this object
 * and, once a passenger is set, shows the passenger again. onArrowHit moves both stickmen to the
 * arrow, nudged out of overlapping geometry by contactDistance, which briefly enables an otherwise
 * disabled collider.
 */
using UnityEngine;

public class FlyStickmanController : MonoBehaviour
{
    private StickmanUpdater stickmanUpdater;
    /// <summary>
    /// Null until applyFlight runs; passengerDie and stopFlight check it before touching the
    /// passenger.
    /// </summary>
    private StickmanUpdater passangerStickmanUpdater;
    private Transform passenger;
    private Collider2D flyingCollider;
    LayerMask ContactMask = -1;

    void Awake()
    {
        this.stickmanUpdater = GetComponentInChildren<StickmanUpdater>(true);
        this.stickmanUpdater.onArrowHit.AddListener(this.onArrowHit);
        // The flyer's collider stays disabled; only contactDistance enables it, for the length of
        // its overlap query.
        this.flyingCollider = this.stickmanUpdater.transform.Find("Collider").GetComponent<Collider2D>();
        this.flyingCollider.enabled = false;
        // The mask is the collision row of the layer named PhysicsWorld, not of this object's own
        // layer.
        this.ContactMask = Physics2D.GetLayerCollisionMask(LayerMask.NameToLayer("PhysicsWorld"));
        this.stickmanUpdater.onDie.AddListener(this.passengerDie);
    }

    void Start()
    {
        // Hidden after its first activation; Awake has already registered the listeners, so they
        // survive until applyFlight reactivates it.
        gameObject.SetActive(false);
    }

    public void applyFlight(Transform passenger)
    {
        passenger.gameObject.SetActive(false);
        this.passenger = passenger;

        HealthController myHealth = this.stickmanUpdater.GetComponentInChildren<HealthController>();
        HealthController passangerHealth = passenger.GetComponentInChildren<HealthController>();

        // Health is copied only when the passenger has a HealthController; otherwise the flyer
        // keeps its own values.
        if(passangerHealth != null) {
            myHealth.maximumHealth = passangerHealth.maximumHealth;
            myHealth.currentHealth = passangerHealth.currentHealth;
            myHealth.updateUI();
        }

        this.passangerStickmanUpdater = passenger.GetComponentInChildren<StickmanUpdater>(true);
        this.stickmanUpdater.updateType(this.passangerStickmanUpdater.normalType);
        this.stickmanUpdater.setWatchRight(this.passangerStickmanUpdater.watchRight);
        // The flyer appears exactly where the passenger's updater stood.
        this.stickmanUpdater.transform.position = this.passangerStickmanUpdater.transform.position;
        gameObject.SetActive(true);
    }

    // Called on stickmanUpdater
    private void passengerDie()
    {
        // No flight has been applied yet, so there is no passenger to restore.
        if(this.passangerStickmanUpdater == null) {
            return;
        }

        this.passenger.gameObject.SetActive(true);
        gameObject.SetActive(false);

        // Without a stickman on the passenger, only the visibility swap happens.
        if(this.passangerStickmanUpdater.stickman == null) {
            return;
        }
    
        this.passangerStickmanUpdater.stickman.die();
    }

    // Called on stickmanUpdater
    public void onArrowHit(float damage, ArrowController arrow, Collision2D target) {
        // The flyer is moved to the arrow first, so the overlap query measures penetration at the
        // landing spot.
        this.stickmanUpdater.transform.position = arrow.transform.position;
        Vector2 contactDistance = this.contactDistance();
        this.stickmanUpdater.transform.position = arrow.transform.position + (Vector3) contactDistance;
        // The passenger gets the same corrected spot, since it becomes visible there in place of
        // the flyer.
        this.passangerStickmanUpdater.transform.position = arrow.transform.position + (Vector3) contactDistance;
        StickmanMover sm = this.passenger.GetComponentInChildren<StickmanMover>(true);
        if (sm != null) {
            sm.resetPosition();
        }
        
        // Facing carries back from the flyer to the passenger.
        this.passangerStickmanUpdater.setWatchRight(this.stickmanUpdater.watchRight);

        this.passenger.gameObject.SetActive(true);
        gameObject.SetActive(false);
        // The arrow that carried the flyer is consumed on landing.
        Destroy(arrow.gameObject);
    }

    public void stopFlight()
    {
        // Without a prior applyFlight, only this object is hidden.
        if (this.passangerStickmanUpdater != null) {
            this.passangerStickmanUpdater.setWatchRight(this.stickmanUpdater.watchRight);
            this.passenger.gameObject.SetActive(true);
        }

        gameObject.SetActive(false);
    }

    private Vector2 contactDistance()
    {
        this.flyingCollider.enabled = true;
        Collider2D[] colliders = new Collider2D[20];
        ContactFilter2D filter2D = new ContactFilter2D();
        filter2D.useLayerMask = true;
        filter2D.layerMask = this.ContactMask;

        // At most 20 overlaps are gathered; further ones are ignored.
        int num = this.flyingCollider.OverlapCollider(filter2D, colliders);
        Vector2 result = new Vector2(0, 0);
        for (int i = 0; i < num; i++)
        {
            Collider2D col = colliders[i];
            ColliderDistance2D colliderDistance2D = col.Distance(this.flyingCollider);
            if (colliderDistance2D.distance < 0)
            {
                // Each overlap adds the offset that moves the flying collider's point onto the
                // other collider's point.
                Vector2 contact = colliderDistance2D.pointA - colliderDistance2D.pointB;
                result += contact;
            }
        }

        this.flyingCollider.enabled = false;
        return result;
    }
}
