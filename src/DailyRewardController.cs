/*
 * Shows and grants a seven-day login reward. checkDailyReward opens the "Daily Reward" popup only
 * when today is unclaimed and the stored day ID is below 7. The popup ticks the finished slots.
 * CollectButton grants the table entry for the current day, records the claim through
 * DailyRewardPref and hides the popup. Granting adds health, damage, shield, freeze and coin
 * amounts to GamePref, then refreshes every CoinController on screen.
 */
using UnityEngine;
using System;
using System.Linq;

public class DailyRewardController : MonoBehaviour
{
    public Popup popup;
    public Transform collectButton;

    public DailyRewardItemController[] items;

    // Use this for initialization
    void Start ()
    {
        UpdateUI();
    }

    public static void checkDailyReward() {
        int day = DailyRewardPref.getDayID();
        if (!DailyRewardPref.isTodayRewarded() && day < 7) {
            InstantiatePopup<DailyRewardController>("Daily Reward");
        }
    }

    /// <summary>
    /// Loads the prefab named viewName from a Resources folder and instantiates it under the canvas
    /// with the highest sortingOrder, keeping its local layout (worldPositionStays is false).
    /// </summary>
    public static T InstantiatePopup<T>(string viewName) where T : UnityEngine.Object
    {
        Canvas canvas = FindObjectsOfType<Canvas>().OrderBy(c => c.sortingOrder).LastOrDefault();
        T prefab = Resources.Load<T>(viewName);
        return Instantiate(prefab, canvas.transform, false);
    }

    void UpdateUI ()
    {
        // Ticks the claimed slots before the current day ID, and the current one once today is
        // claimed; after today is claimed, getDayID steps back by one, so the slot just claimed
        // stays ticked.
        int index = DailyRewardPref.getDayID();
        bool isTodayRewarded = DailyRewardPref.isTodayRewarded();       

        for (int i = 0; i < items.Length; ++i)
        {
            if (i < index)
            {
                items[i].setTick(true);
            }
            else if (i == index)
            {
                items[i].setTick(isTodayRewarded);
            }
            else
            {
                items[i].setTick(false);
            }
        }
    }

    public void CollectButton ()
    {
        int index = DailyRewardPref.getDayID();
        bool isTodayRewarded = DailyRewardPref.isTodayRewarded();

        // A second press on the same day grants nothing. The analytics event is logged either way,
        // using the day ID read before the claim; for example, the first claim logs
        // "dailyrewarded_0".
        if (!isTodayRewarded)
        {
            applyReward(index);
            DailyRewardPref.setTodayRewarded();
            popup.hide();
        }

        Firebase.Analytics.FirebaseAnalytics.LogEvent("dailyrewarded_" + index);
    }

    static void applyReward(int id)
    {
        switch(id)
        {
            // The arguments are health, damage, shield, freeze and coin. For example, day 5 gives
            // 1 health, 2 shields and 300 coins. IDs outside 0 to 6 grant nothing.
            case 0: applyReward(0, 0, 0, 0, 100); break;
            case 1: applyReward(0, 2, 0, 0, 0); break;
            case 2: applyReward(0, 0, 1, 1, 0); break;
            case 3: applyReward(0, 1, 1, 0, 200); break;
            case 4: applyReward(0, 0, 2, 0, 300); break;
            case 5: applyReward(1, 0, 2, 0, 300); break;
            case 6: applyReward(2, 0, 2, 0, 500); break;
        }
    }

    static void applyReward (int health, int damage, int shield, int freeze, int coin)
    {
        // Zero amounts skip the GamePref call entirely.
        if (health > 0)
            GamePref.addHealth(health);
        if (damage > 0)
            GamePref.addSA(damage);
        if (shield > 0)
            GamePref.addShield(shield);
        if (freeze > 0)
            GamePref.addFreeze(freeze);
        if(coin > 0)
            GamePref.addCoin(coin);

        var coins = FindObjectsOfType<CoinController>();
        foreach(var c in coins)
        {
            c.updateUI(0.0f, 0.6f);
        }
    }
}
