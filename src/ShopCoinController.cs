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
        coinLabel.GetComponent<TextValueCountTo>().newValueTo(GamePref.getCoin(), time, delay);
    }
}
