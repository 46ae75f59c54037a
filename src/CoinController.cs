using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The coin label; shows the balance and counts it up or down through TextValueCountTo.
/// </summary>
public class CoinController : MonoBehaviour
{
    void Start()
    {
        GetComponent<Text>().text = GamePref.getCoin().ToString();
    }

    public void updateUI(float delay, float time)
    {
        GetComponent<TextValueCountTo>().newValueTo(GamePref.getCoin(), time, delay);
    }

    public static void UpdateUIAll(float delay, float time)
    {
        foreach (CoinController coinController in FindObjectsOfType<CoinController>())
            coinController.updateUI(delay, time);
    }
}
