/*
 * Shows the gift button's state, which is a live countdown to the next online gift, a mark once
 * the wait is over, or nothing when the day's gifts are used up. UpdateUI reads the gift index and
 * elapsed time from OnlineGiftPref. It runs again when its own countdown ends and when
 * OnlineGiftController collects a gift.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineGiftButtonController : MonoBehaviour
{
    public CountdownController countdownPrefab;
    public Transform mark;
    CountdownController countdown;

    void Awake ()
    {
        // The prefab is an inactive template in the scene; UpdateUI clones it under the same
        // parent and activates only the clone.
        countdownPrefab.gameObject.SetActive(false);
    }

    void Start()
    {
        UpdateUI();
    }

    public void showOnlineGift()
    {
        OnlineGiftController.show();
    }

    public void UpdateUI()
    {
        // Drops the previous clone so repeated refreshes never stack countdowns.
        if (countdown != null) Destroy(countdown.gameObject);

        int i = OnlineGiftPref.getGiftID();
        if (i >= OnlineGiftList.giftTimes.Length)
        {
            mark.gameObject.SetActive(false);
            return;
        }

        float giftTime = OnlineGiftList.giftTimes[i];
        float onlineGiftTime = OnlineGiftPref.getOnlineGiftTime();
        if (giftTime >= onlineGiftTime)
        {
            countdown = Instantiate(countdownPrefab, countdownPrefab.transform.parent, false);
            // Example: a 600-second gift with 450 seconds elapsed gives a 150-second countdown,
            // whose finish re-runs UpdateUI and then shows the mark.
            countdown.duration = Mathf.Max(giftTime - onlineGiftTime, 0);
            countdown.onCountFinish.AddListener(() => UpdateUI());
            countdown.gameObject.SetActive(true);
            mark.gameObject.SetActive(false);
        }
        else mark.gameObject.SetActive(true);
    }
}
