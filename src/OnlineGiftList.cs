/*
 * Defines the day's gift schedule and its rewards. OnlineGiftPref tracks which gift is next and
 * how long the player has been online. applyReward maps a gift index to item or coin amounts, adds
 * them through GamePref and refreshes the coin displays. getGiftID stores today's date and
 * restarts the index at 0 whenever the date changes. The elapsed timer lives only in a static
 * field, so it is kept in memory and not saved.
 */
using UnityEngine;

public static class OnlineGiftList
{
    public static void applyReward(int a)
    {
        // Indexes outside 0 to 5 match no case and grant nothing.
        switch (a)
        {
            case 0:
                applyReward(0, 0, 0, 0, 100);
                break;
            case 1:
                applyReward(0, 0, 0, 0, 200);
                break;
            case 2:
                applyReward(0, 0, 0, 2, 0);
                break;
            case 3:
                applyReward(0, 0, 2, 0, 0);
                break;
            case 4:
                applyReward(2, 0, 0, 0, 0);
                break;
            case 5:
                applyReward(0, 0, 0, 0, 500);
                break;
        }
    }

    /// <summary>
    /// Zero amounts are skipped, so each gift touches only the counters it awards.
    /// </summary>
    static void applyReward(int healthItem, int superDamageItem, int shieldItem, int freezeItem, int coinValue)
    {
        if (healthItem > 0) GamePref.addHealth(healthItem);
        if (superDamageItem > 0) GamePref.addSA(superDamageItem);
        if (shieldItem > 0) GamePref.addShield(shieldItem);
        if (freezeItem > 0) GamePref.addFreeze(freezeItem);
        if (coinValue > 0) GamePref.addCoin(coinValue);
        foreach (CoinController coinController in Object.FindObjectsOfType<CoinController>())
            coinController.updateUI(0, 0.6f);
    }

    /// <summary>
    /// Wait in seconds before each gift, counted from the previous collect; all six are 600
    /// seconds, i.e. 10 minutes.
    /// </summary>
    public static float[] giftTimes = new float[] { 10 * 60, 10 * 60, 10 * 60, 10 * 60, 10 * 60, 10 * 60 };
}
public static class OnlineGiftPref
{
    static string onlineGiftDayKey = "online gift day";
    static string onlineGiftKey = "online gift";
    /// <summary>
    /// Unscaled time of the last collect; it starts at 0, so the first gift of a session counts
    /// from app start.
    /// </summary>
    static float lastest;
    
    public static int getGiftID()
    {
        string today = System.DateTime.Now.ToString("dd/MM/yyyy");
        // Comparing formatted dates resets the index once per calendar day; calls on the same day
        // keep the stored value.
        if (!PlayerPrefs.GetString(onlineGiftDayKey, string.Empty).Equals(today))
        {
            PlayerPrefs.SetString(onlineGiftDayKey, today);
            PlayerPrefs.SetInt(onlineGiftKey, 0);
            PlayerPrefs.Save();
        }

        return PlayerPrefs.GetInt(onlineGiftKey, 0);
    }

    public static void addGiftID()
    {
        PlayerPrefs.SetInt(onlineGiftKey, getGiftID() + 1);
        PlayerPrefs.Save();
    }
    
    public static float getOnlineGiftTime()
    {
        return Time.unscaledTime - lastest;
    }

    public static void resetOnlineGiftTime()
    {
        lastest = Time.unscaledTime;
    }
}
