using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Explodes on its first collision.
/// </summary>
public class BoomController : MonoBehaviour
{
    public UnityEvent onExplode;

    void OnCollisionEnter2D(Collision2D collision)
    {
        onExplode.Invoke();
        Destroy(gameObject);
    }
}
