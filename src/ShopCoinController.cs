using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop screen: shows the coin balance; the weapon and hat rows set changedWeapon when they buy or
/// equip.
/// </summary>
public class ShopCoinController : MonoBehaviour
{
    public Text coinLabel;
    public bool changedWeapon;

    public void updateCoinUI(float time, float delay)
    {
        // A zero time never lands TextValueCountTo's count, so the rows' (0, 0) uses its default time.
        coinLabel.GetComponent<TextValueCountTo>().newValueTo(GamePref.getCoin(), time > 0 ? time : 0.65f, delay);
    }
}
