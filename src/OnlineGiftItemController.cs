/*
 * Renders a single gift slot in the online-gift popup as one of three states: counting down,
 * ticked, or a static wait time. A CanvasGroup's alpha dims slots that are not yet reachable.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineGiftItemController : MonoBehaviour
{
    public Text time;
    public Text description;
    public Transform tick;
    public System.Action onCountdownCompleted;
    public CanvasGroup canvasGroup;
    
    void Start ()
    {
    }

    public void setCountdown(float f, System.Action a)
    {
        canvasGroup.alpha = 1;

        // Removes countdowns left by earlier calls, which would otherwise run alongside the new
        // one on the same text.
        foreach (CountdownController c in time.GetComponentsInChildren<CountdownController>())
            Destroy(c);

        CountdownController countdown = time.gameObject.AddComponent<CountdownController>();
        // Runs on unscaled time, matching the unscaled clock OnlineGiftPref uses for elapsed
        // online time.
        countdown.useTimeScale = false;
        countdown.duration = f;
        tick.gameObject.SetActive(false);
        countdown.onCountFinish.AddListener(() => { if (a != null) a(); });
    }

    public void setRewarded()
    {
        canvasGroup.alpha = 1;
        time.gameObject.SetActive(false);
        tick.gameObject.SetActive(true);
    }

    public void setDisable()
    {
        canvasGroup.alpha = 0.5f;
    }
    
    public void setUnCountdown(int i)
    {
        canvasGroup.alpha = 1;
        time.gameObject.SetActive(true);
        tick.gameObject.SetActive(false);
        // Shows the full wait for slot i as fixed text, e.g. 600 seconds formatted by
        // CountdownController.
        time.text = CountdownController.secondsToString(OnlineGiftList.giftTimes[i]);

        // Strips any countdown from an earlier setCountdown, leaving the fixed text in place.
        foreach (CountdownController c in time.GetComponentsInChildren<CountdownController>())
            Destroy(c);
    }
}
