/*
 * Runs the rate-me popup. showRateMe counts calls in PlayerPrefs and spawns the popup on the call
 * after the count has reached four. After that, rate, later and never close it. Rating grants 500
 * coins, and both rating and declining keep the prompt from ever showing again.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateMeController : MonoBehaviour
{
    [System.NonSerialized] public Popup popup;
    static string key = "rate me";
    static string countKey = "rate me count";
    static int coinValue = 500;
    static int requireAppCount = 4;

    void Awake()
    {
        popup = GetComponent<Popup>();
    }

    void Start()
    {

    }

    public void rate()
    {
        GlobalFunction.rateButton();
        setRated();
        popup.hide();
        GamePref.addCoin(coinValue);
        foreach (CoinController a in FindObjectsOfType<CoinController>())
            a.updateUI(0, 0.6f);
    }

    public void later()
    {
        popup.hide();
    }

    public void never()
    {
        setRated();
        popup.hide();
    }

    public static void showRateMe()
    {
        if (isRated())
            return;

        // Calls one to four raise the count from 0 to 4; the fifth call resets it to 0 and shows
        // the popup, so it reappears on every fifth call until rated.
        if (getRateMeCount() >= requireAppCount)
        {
            addRateMeCount(-getRateMeCount());
            Instantiate(Resources.Load<RateMeController>("Rate Me"), UniGOFunc.uppderCanvas().transform, false);
        }
        else addRateMeCount(1);
    }

    public static bool isRated()
    {
        // Only the key's presence matters; the stored string is never read.
        return PlayerPrefs.HasKey(key);
    }

    public static void setRated()
    {
        PlayerPrefs.SetString(key, "rated");
        PlayerPrefs.Save();
    }

    public static int getRateMeCount()
    {
        return PlayerPrefs.GetInt(countKey, 0);
    }

    public static void addRateMeCount(int a)
    {
        PlayerPrefs.SetInt(countKey, getRateMeCount() + a);
        PlayerPrefs.Save();
    }
}
