using System.Collections;
using System.Linq;
using UnityEngine;

public static class UniGOFunc
{
    /// <summary>
    /// The canvas with the highest sorting order, or null if there is none.
    /// </summary>
    public static Canvas uppderCanvas()
    {
        return Object.FindObjectsOfType<Canvas>().OrderBy(c => c.sortingOrder).LastOrDefault();
    }

    /// <summary>
    /// Runs action after seconds of scaled time.
    /// </summary>
    public static IEnumerator delayCoroutine(System.Action action, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }
}
