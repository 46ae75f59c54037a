using UnityEngine;
using UnityEngine.Events;

public class StickmanUpdater : MonoBehaviour
{
    public UnityEvent<float, ArrowController, Collision2D> onArrowHit;
    public UnityEvent onDie;
    public StickmanArcherController stickman;
    public int normalType;
    public bool watchRight;

    void Awake()
    {
        onArrowHit.AddListener(takeHit);
    }

    /// <summary>
    /// Takes the arrow's damage off the health in its children; onDie is raised once, when the health
    /// reaches 0.
    /// </summary>
    void takeHit(float damage, ArrowController arrow, Collision2D collision)
    {
        HealthController health = GetComponentInChildren<HealthController>();
        if (health.currentHealth <= 0)
            return;
        health.currentHealth = Mathf.Max(0, health.currentHealth - damage);
        health.updateUI();
        if (health.currentHealth <= 0)
            onDie.Invoke();
    }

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
