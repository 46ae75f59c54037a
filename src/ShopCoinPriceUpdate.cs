/*
 * Fills each coin pack row under items with its coin amount and price from ShopCoinPref.current.
 * It then redraws them whenever ShopCoinPref.onUpdate fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCoinPriceUpdate : MonoBehaviour {

	public Transform items;

	System.Action onPriceUpdate;

	void Start () {
		UpdatePrice ();
	}

	void OnDestroy () {
		ShopCoinPref.onUpdate -= onPriceUpdate;
	}

	public void UpdatePrice () {
		ShopCoinPref.onUpdate -= onPriceUpdate;
		onPriceUpdate = null;
		// Each row's sibling index selects its pack, so the rows must not outnumber the items
		// array, which has eight entries by default.
		for (var i = 0;i < items.childCount;i ++) {
			var tranform = items.GetChild (i);
			var numberText = tranform.Find ("Preview/NumberOfCoin").GetComponentInChildren<Text> ();
			var priceText = tranform.Find ("Preview/Cost").GetComponent<Text> ();
			// A pack shows double its coins until ShopCoinFirstBuyController reports that index as
			// bought; for example, 3500 shows as 7000 before the first purchase.
			numberText.text = (ShopCoinPref.current.items [tranform.GetSiblingIndex ()].coin * (ShopCoinFirstBuyController.isIDHadBought (tranform.GetSiblingIndex ()) ? 1 : 2)).ToString ();
			priceText.text = ShopCoinPref.current.items [tranform.GetSiblingIndex ()].price + " $";
			// The handlers of the last UpdatePrice replace the earlier ones and go at destroy. The
			// check skips updates after this object is destroyed.
			onPriceUpdate += () => {
				if (this != null && numberText != null && priceText != null) {
					numberText.text = (ShopCoinPref.current.items [tranform.GetSiblingIndex ()].coin * (ShopCoinFirstBuyController.isIDHadBought (tranform.GetSiblingIndex ()) ? 1 : 2)).ToString ();
					priceText.text = ShopCoinPref.current.items [tranform.GetSiblingIndex ()].price + " $";
				}
			};
		}
		ShopCoinPref.onUpdate += onPriceUpdate;
	}

}
