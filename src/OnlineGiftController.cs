/*
 * Drives the online-gift popup, a lazily created singleton that lists one item per gift slot.
 * UpdateUI takes today's gift index and the elapsed online time from OnlineGiftPref. It marks
 * earlier slots as taken, shows the current slot as either ready or counting down, and dims later
 * slots. CollectButton grants the current gift, advances the index and restarts the timer. It then
 * refreshes this popup and every OnlineGiftButtonController, so the button and the popup stay in
 * step.
 */
using UnityEngine;

public class OnlineGiftController : MonoBehaviour
{
    /// <summary>
    /// Set on the first show and reused afterwards, so the popup is instantiated only once.
    /// </summary>
    static OnlineGiftController instance;

    public Popup popup;
    public OnlineGiftItemController[] items;
    public Transform collectButton;

    void Start ()
    {
    }

    /// <summary>
    /// Refreshes each time the popup object becomes active, because time has passed while it was
    /// hidden.
    /// </summary>
    private void OnEnable()
    {
        UpdateUI();
    }

    public static void show()
    {
        if (instance == null)
            instance = DailyRewardController.InstantiatePopup<OnlineGiftController>("Online Gift");
        instance.popup.show();
    }

    public void UpdateUI()
    {
        int i = OnlineGiftPref.getGiftID();
        // Index at or past the slot count means every gift of the day has been taken: all slots
        // are ticked and collecting is disabled.
        if (i >= items.Length)
        {
            foreach (OnlineGiftItemController a in items)
                a.setRewarded();
            collectButton.gameObject.SetActive(false);
            return;
        }

        float onlineGiftTime = OnlineGiftPref.getOnlineGiftTime();
        // Ready case: the current slot shows a tick at full opacity and the collect button
        // appears.
        if (onlineGiftTime >= OnlineGiftList.giftTimes[i])
        {
            for (int j = 0; j < items.Length; j++)
                if (j < i)
                {
                    items[j].setRewarded();
                    items[j].setDisable();
                }
                else if (j == i)
                {
                    items[j].setRewarded();
                }
                else
                {
                    items[j].setUnCountdown(j);
                    items[j].setDisable();
                }
            collectButton.gameObject.SetActive(true);
        }
        else
        {
            for (int j = 0; j < items.Length; j++)
                if (j < i)
                {
                    items[j].setRewarded();
                    items[j].setDisable();
                }
                else if (j == i)
                {
                    // Remaining seconds, e.g. 600 - 200 = 400; when the item's countdown ends it
                    // calls UpdateUI again, which then finds the gift ready.
                    float d = OnlineGiftList.giftTimes[i] - onlineGiftTime;
                    items[j].setCountdown(d, () => UpdateUI());
                }
                else
                {
                    items[j].setUnCountdown(j);
                    items[j].setDisable();
                }
            collectButton.gameObject.SetActive(false);
        }
    }

    public void CollectButton()
    {
        int giftID = OnlineGiftPref.getGiftID();
        // Readiness is checked again here, so a click that arrives before the wait is over only
        // refreshes the UI.
        if (giftID >= items.Length) return;
        float onlineGiftTime = OnlineGiftPref.getOnlineGiftTime();
        if (onlineGiftTime >= OnlineGiftList.giftTimes[giftID])
        {
            OnlineGiftList.applyReward(giftID);

            OnlineGiftPref.addGiftID();
            // The next gift's wait starts from this moment, not from app start.
            OnlineGiftPref.resetOnlineGiftTime();
        }
        UpdateUI();

        // Scene buttons keep their own countdowns, so they need an explicit refresh after the
        // index changes.
        foreach (OnlineGiftButtonController a in FindObjectsOfType<OnlineGiftButtonController>())
            a.UpdateUI();
    }
}
