using System;
using UnityEngine;

/// <summary>
/// Sale popup; one shared instance is kept in a static field and made on first show.
/// </summary>
public class SalePopupController : MonoBehaviour
{
    static SalePopupController instance;
    static string key = "sale popup time";

    /// <summary>
    /// With onlyWhenDue, it stays closed if it was last shown less than the given minutes ago.
    /// </summary>
    public static void showTimelyPopup(int minutes, bool onlyWhenDue)
    {
        if (onlyWhenDue && PlayerPrefs.HasKey(key) && DateTime.Now - new DateTime(long.Parse(PlayerPrefs.GetString(key))) < TimeSpan.FromMinutes(minutes))
            return;
        PlayerPrefs.SetString(key, DateTime.Now.Ticks.ToString());
        PlayerPrefs.Save();
        if (instance == null)
            instance = DailyRewardController.InstantiatePopup<SalePopupController>("Sale Popup");
        instance.GetComponent<Popup>().show();
    }
}
