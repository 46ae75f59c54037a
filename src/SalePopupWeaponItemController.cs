using UnityEngine;
using UnityEngine.UI;

public class SalePopupWeaponItemController : MonoBehaviour
{
    public int WeaponID;

    void Start()
    {
        UpdateView();
    }

    /// <summary>
    /// Fills the card from WeaponPref.weapons; WeaponID must be a valid index there and the
    /// child paths must exist.
    /// </summary>
    public void UpdateView()
    {
        WeaponPref.WeaponProperty w1Prop = WeaponPref.weapons[WeaponID];
        transform.Find("Name").GetComponentInChildren<Text>().text = w1Prop.name;

        string imageAssetPath = "img_" + w1Prop.id;
        // The sprite is looked up by "img_" plus the weapon's string id under a Resources folder.
        Sprite wImageAsset = Resources.Load(imageAssetPath, typeof(Sprite)) as Sprite;
        transform.Find("Image").GetComponent<Image>().sprite = wImageAsset;

        Transform infoWin1 = transform.Find("Info");

        // The damage bar uses damage as an Image fill amount, which Unity clamps to the 0 to 1
        // range.
        infoWin1.Find("Damage/Value/Image").GetComponent<Image>().fillAmount = w1Prop.damage;
        infoWin1.Find("Delay/Value").GetComponentInChildren<Text>().text = w1Prop.delayTime;
        infoWin1.Find("Power/Value").GetComponentInChildren<Text>().text = w1Prop.powerInfo;
    }

}
