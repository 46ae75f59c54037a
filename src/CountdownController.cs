using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Counts duration down to zero on its Text, then invokes onCountFinish once.
/// duration is read only in Update, so it may be set after AddComponent or before activating.
/// </summary>
public class CountdownController : MonoBehaviour
{
    public float duration;
    public bool useTimeScale = true;
    public UnityEvent onCountFinish = new UnityEvent();

    void Update()
    {
        duration = Mathf.Max(0, duration - (useTimeScale ? Time.deltaTime : Time.unscaledDeltaTime));
        GetComponent<Text>().text = secondsToString(duration);
        if (duration <= 0)
        {
            // Disabled so it finishes only once.
            enabled = false;
            onCountFinish.Invoke();
        }
    }

    /// <summary>
    /// "mm:ss", or "h:mm:ss" from one hour up; whole seconds rounded up, e.g. 65 gives "01:05".
    /// </summary>
    public static string secondsToString(float seconds)
    {
        int s = Mathf.CeilToInt(seconds);
        if (s >= 3600)
            return string.Format("{0}:{1:00}:{2:00}", s / 3600, s / 60 % 60, s % 60);
        return string.Format("{0:00}:{1:00}", s / 60, s % 60);
    }
}
