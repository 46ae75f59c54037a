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
        WeaponPref.WeaponProperty weapon = WeaponPref.weapons[WeaponID];
        transform.Find("Name").GetComponentInChildren<Text>().text = weapon.name;

        string imageAssetPath = "img_" + weapon.id;
        // The sprite is looked up by "img_" plus the weapon's string id under a Resources folder.
        Sprite wImageAsset = Resources.Load(imageAssetPath, typeof(Sprite)) as Sprite;
        transform.Find("Image").GetComponent<Image>().sprite = wImageAsset;

        Transform info = transform.Find("Info");

        // The damage bar uses damage as an Image fill amount, which Unity clamps to the 0 to 1
        // range.
        info.Find("Damage/Value/Image").GetComponent<Image>().fillAmount = weapon.damage;
        info.Find("Delay/Value").GetComponentInChildren<Text>().text = weapon.delayTime;
        info.Find("Power/Value").GetComponentInChildren<Text>().text = weapon.powerInfo;
    }

}
