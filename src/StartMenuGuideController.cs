/*
 * Runs the start-menu tutorial once. A coroutine waits two frame steps and checks
 * GuidePref.StartGuideKey. If the guide has not been completed, it shows the play-button guide
 * alone and polls a flag until that guide reports completion. It then deactivates this object,
 * whether or not the guide ran.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class StartMenuGuideController : MonoBehaviour
{
    public PlayButtonGuideController playButtonGuide;

    void Start ()
    {
        StartCoroutine(startGuide());
    }

    IEnumerator startGuide()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(0);
        if (!GuidePref.StartGuideKey.getValue())
        {
            bool flag = false;
            startPlayButtonGuide(() => flag = true);
            // Polls every 0.1 seconds; the flag is set by the callback passed to
            // startPlayButtonGuide.
            while (!flag)
                yield return new WaitForSeconds(0.1f);
            yield return new WaitForSeconds(0);
        }

        //finish guide
        gameObject.SetActive(false);
    }

    void startPlayButtonGuide(System.Action a)
    {
        // Clears listeners from earlier runs so one completion fires a single callback.
        playButtonGuide.onGuideCompleted.RemoveAllListeners();
        playButtonGuide.onGuideCompleted.AddListener(() =>
        {
            // Saving completion first means later launches skip the guide.
            GuidePref.StartGuideKey.setValue(true);
            a();
            Debug.Log("Completed start guide");
        });
        SingleActive(playButtonGuide.transform);
    }

    void SingleActive(Transform a)
    {
        // Hides every sibling so that only the guide is visible.
        foreach (Transform b in a.parent)
            if (b != a)
                b.gameObject.SetActive(false);
        a.gameObject.SetActive(true);
    }
}
