// Stand-in for the iTween tween asset: only ShakePosition, as a component that jiggles localPosition.
using UnityEngine;

public class iTween : MonoBehaviour
{
    // Runtime-only state (not copied with the object).
    private Vector3 m_Amount;
    private float m_Duration;
    private float m_Elapsed;
    private Vector3 m_Start;
    private bool m_Shaking;

    /// <summary>
    /// Adds an iTween to target that, for time seconds, moves it to its starting localPosition plus a
    /// random offset within ±amount on each axis, then puts it back and stays idle.
    /// </summary>
    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        if (target == null) return;
        // A shake already running has moved the object: share its true starting point.
        Vector3 start = target.transform.localPosition;
        foreach (iTween other in target.GetComponents<iTween>())
        {
            if (other != null && other.m_Shaking)
            {
                start = other.m_Start;
                break;
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.m_Amount = amount;
        tween.m_Duration = time;
        tween.m_Elapsed = 0f;
        tween.m_Start = start;
        tween.m_Shaking = true;
    }

    private void Update()
    {
        if (!m_Shaking) return;
        m_Elapsed += Time.deltaTime;
        if (m_Elapsed >= m_Duration)
        {
            StopShake();
            return;
        }
        transform.localPosition = m_Start + new Vector3(
            Random.Range(-m_Amount.x, m_Amount.x),
            Random.Range(-m_Amount.y, m_Amount.y),
            Random.Range(-m_Amount.z, m_Amount.z));
    }

    private void OnDisable() => StopShake();

    private void OnDestroy() => StopShake();

    private void StopShake()
    {
        if (!m_Shaking) return;
        m_Shaking = false;
        Transform t = transform;
        if (!ReferenceEquals(t, null)) t.localPosition = m_Start;
    }
}
