using UnityEngine;
using UnityEngine.UI;

public class ShopCoinPriceUpdate : MonoBehaviour {

	public Transform items;

	void Start () {
		UpdatePrice ();
	}

	public void UpdatePrice () {
		for (var i = 0;i < items.childCount;i ++) {
			var tranform = items.GetChild (i);
			var numberText = tranform.Find ("Preview/NumberOfCoin").GetComponentInChildren<Text> ();
			var priceText = tranform.Find ("Preview/Cost").GetComponent<Text> ();
			// Sibling index selects the pack, so row order must match the items array. A pack not
			// yet bought shows double coins, e.g. 3500 shows as 7000.
			numberText.text = (ShopCoinPref.current.items [tranform.GetSiblingIndex ()].coin * (ShopCoinFirstBuyController.isIDHadBought (tranform.GetSiblingIndex ()) ? 1 : 2)).ToString ();
			priceText.text = ShopCoinPref.current.items [tranform.GetSiblingIndex ()].price + " $";
			// Adds a handler each time UpdatePrice runs and never removes it. The check skips
			// updates after this object is destroyed.
			ShopCoinPref.onUpdate += () => {
				if (this != null && numberText != null && priceText != null) {
					numberText.text = (ShopCoinPref.current.items [tranform.GetSiblingIndex ()].coin * (ShopCoinFirstBuyController.isIDHadBought (tranform.GetSiblingIndex ()) ? 1 : 2)).ToString ();
					priceText.text = ShopCoinPref.current.items [tranform.GetSiblingIndex ()].price + " $";
				}
			};
		}
	}

}
