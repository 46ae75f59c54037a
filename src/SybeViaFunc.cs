using System.Collections;
using UnityEngine;

public static class SybeViaFunc
{
    /// <summary>
    /// Runs action after seconds of unscaled time, so it also runs while the game is paused.
    /// </summary>
    public static IEnumerator delayCoroutineRealtime(System.Action action, float seconds)
    {
        yield return new WaitForSecondsRealtime(seconds);
        action();
    }
}
