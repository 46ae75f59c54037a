/*
 * Shows how many of one consumable item the player holds, read through GamePref according to the
 * type string. It shows the count only when the count is above zero; otherwise it shows the price
 * layout. It refreshes on Start and on each enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemNumberCountController : MonoBehaviour {

	public string type;

	void Start () {
		UpdateNumberCount ();
	}

	void OnEnable () {
		UpdateNumberCount ();
	}

	public void UpdateNumberCount () {
		var priceLayout = transform.Find ("PriceLayout");
		var priceNumber = transform.Find ("Number");

		var textCount = priceNumber.GetComponentInChildren<Text> ();
		var count = 0;

		// Matching ignores case. An unknown type leaves count at 0, so the price layout shows.
		if (type.Equals ("health", System.StringComparison.OrdinalIgnoreCase)) {
			count = GamePref.getHealth ();
		} else if (type.Equals ("superdamage", System.StringComparison.OrdinalIgnoreCase)) {
			count = GamePref.getSA ();
		} else if (type.Equals ("shield", System.StringComparison.OrdinalIgnoreCase)) {
			count = GamePref.getShield ();
		} else if (type.Equals ("freeze", System.StringComparison.OrdinalIgnoreCase)) {
			count = GamePref.getFreeze ();
		}

		textCount.text = count.ToString ();

		if (count > 0) {
			priceLayout.gameObject.SetActive (false);
			priceNumber.gameObject.SetActive (true);
		} else {
			priceLayout.gameObject.SetActive (true);
			priceNumber.gameObject.SetActive (false);
		}

	}

}
