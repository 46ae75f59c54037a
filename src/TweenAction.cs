/*
 * Adds a component that tweens a value each frame. Either overload stores the callback, range and
 * duration through add, then sets one extra field. Update feeds onValue the interpolated value
 * until time has elapsed, then sends fromTo.y exactly, runs onComplete and destroys the component.
 */
using UnityEngine;

/// <summary>
/// Drives a value from fromTo.x to fromTo.y over time (scaled), then removes itself.
/// </summary>
public class TweenAction : MonoBehaviour
{
    System.Action<float> onValue;
    Vector2 fromTo;
    float time;
    float elapsed;
    AnimationCurve curve;
    System.Action onComplete;

    public static void addTweenAction(GameObject target, System.Action<float> onValue, Vector2 fromTo, float time, AnimationCurve curve)
    {
        // Each overload sets only one of curve and onComplete, so a single tween cannot have both.
        add(target, onValue, fromTo, time).curve = curve;
    }

    public static void addTweenAction(GameObject target, System.Action<float> onValue, Vector2 fromTo, float time, System.Action onComplete)
    {
        add(target, onValue, fromTo, time).onComplete = onComplete;
    }

    static TweenAction add(GameObject target, System.Action<float> onValue, Vector2 fromTo, float time)
    {
        TweenAction tween = target.AddComponent<TweenAction>();
        tween.onValue = onValue;
        tween.fromTo = fromTo;
        tween.time = time;
        return tween;
    }

    void Update()
    {
        // With time 0 or less, the first Update skips straight to the end value.
        elapsed += Time.deltaTime;
        if (elapsed < time)
        {
            // With fromTo (10, 30), time 2 and no curve, elapsed 0.5 gives t 0.25 and a value of
            // 15.
            float t = elapsed / time;
            // Unclamped, so a curve may overshoot the end values.
            onValue(fromTo.x + (fromTo.y - fromTo.x) * (curve != null ? curve.Evaluate(t) : t));
            return;
        }
        onValue(fromTo.y);
        if (onComplete != null)
            onComplete();
        Destroy(this);
    }
}
