/*
 * Drives one weapon card in the shop. Awake fills the name, sprite, cost and stats from
 * WeaponPref.weapons at WeaponID, and updateUI shows either the locked view or the owned view with
 * an active mark or an activate button. Buying or activating saves through WeaponProperty, flags
 * the parent ShopCoinController as changed, and refreshes every card in the scene, because only
 * one weapon can be active. On enable, the active weapon's card scrolls the list sideways toward
 * its centre. A failed purchase shakes the coin label, and the tween is removed after half a
 * second or on disable.
 */
using Firebase.Analytics;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WeaponItemController : MonoBehaviour {

	public int WeaponID;
	private WeaponPref.WeaponProperty weapon;

	private Transform Locked;
	private Transform Enabled;
	private GameObject destroyingiTween;

	private RectTransform rectTransform;

	public RectTransform rect {
		get {
			if (rectTransform == null) {
				rectTransform = GetComponent<RectTransform> ();
			}
			return rectTransform;
		}
	}

	void Awake () {
		// WeaponID must be a valid index into WeaponPref.weapons and be set before Awake runs.
		weapon = WeaponPref.weapons [WeaponID];
		var name = transform.Find ("Name").GetComponentInChildren<Text> ();
		name.text = weapon.name;

		// The sprite is a Resources asset named img_ plus the weapon's string id, for example
		// img_StickmanAxe.
		var sprite = Resources.Load ("img_" + weapon.id, typeof(Sprite)) as Sprite;

		Locked = transform.Find ("Locked");
		Enabled = transform.Find ("Enabled");
		Locked.Find ("Image").GetComponent<Image> ().sprite = sprite;
		Enabled.Find ("Image").GetComponent<Image> ().sprite = sprite;

		Locked.Find ("Buy/Cost").GetComponentInChildren<Text> (true).text = weapon.cost.ToString () + "   ";

		var Info = transform.Find ("Info");
		Info.Find ("Damage/Value/Image").GetComponent<Image> ().fillAmount = weapon.damage;
		Info.Find ("Delay/Value").GetComponentInChildren<Text> ().text = weapon.delayTime;
		Info.Find ("Power/Value").GetComponentInChildren<Text> ().text = weapon.powerInfo;
	}

	void Start () {
		updateUI ();

	}

	void OnEnable () {
		if (weapon.isActive ()) {
			StartCoroutine (setAtView ());
		}
		updateUI ();
	}

	IEnumerator setAtView () {
		// Waits one frame so the positions below are read after layout has run.
		yield return null;
		var scrollview = GetComponentInParent<ScrollRect> ();
		var scrollRectTransform = scrollview.GetComponent<RectTransform> ();
		Vector2 itemCenterPositionInScroll = transform.TransformPoint (rect.rect.center);
		Vector2 targetPositionInWorldSpace = scrollview.transform.TransformPoint (scrollRectTransform.rect.center);
		Vector2 viewWindowMin = scrollview.transform.TransformPoint (scrollRectTransform.rect.min);
		Vector2 viewWindowMax = scrollview.transform.TransformPoint (scrollRectTransform.rect.max);
		var ItemListRec = scrollview.content.GetComponent<RectTransform> ();
		Vector2 ItemListMin = ItemListRec.TransformPoint (ItemListRec.rect.min);
		Vector2 ItemListMax = ItemListRec.TransformPoint (ItemListRec.rect.max);
		Vector2 targetDelta = targetPositionInWorldSpace - itemCenterPositionInScroll;
		// Clamps the shift so the content never passes its own edge. A move right is limited to
		// how far the content's left edge lies left of the view, and a move left is limited to how
		// far its right edge extends past the view.
		if (targetDelta.x >= 0) {
			targetDelta.x = Mathf.Min (targetDelta.x, viewWindowMin.x - ItemListMin.x);
		} else {
			targetDelta.x = -Mathf.Min (Mathf.Abs (targetDelta.x), ItemListMax.x - viewWindowMax.x);
		}
		var view = scrollview.content;
		view.position = new Vector3 (
			view.position.x + targetDelta.x,
			view.position.y,
			view.position.z
		);
	}

	void updateUI () {
		if (weapon.isTakeOwn ()) {
			Locked.gameObject.SetActive (false);
			Enabled.gameObject.SetActive (true);
			Transform ActiveMark = Enabled.Find ("ActiveMark");
			Transform ActiveButton = Enabled.Find ("ActiveButton");
			ActiveMark.gameObject.SetActive (weapon.isActive ());
			ActiveButton.gameObject.SetActive (!weapon.isActive ());
		} else {
			Locked.gameObject.SetActive (true);
			Enabled.gameObject.SetActive (false);
		}
	}

	public void buyButtonClicked () {
		if (weapon.buy (false)) {
            FirebaseAnalytics.LogEvent ("waeponshop", "weaponname", weapon.name);
			weapon.setActive ();
			ShopCoinController coin = GetComponentInParent<ShopCoinController> ();
			coin.updateCoinUI (0f, 0f);
			coin.changedWeapon = true;
			updateUIAll ();
		} else {
			// On failure, the coin label shakes up to 8 units on each axis for 0.5 s.
			destroyingiTween = GetComponentInParent<ShopCoinController> ().coinLabel.gameObject;
			iTween.ShakePosition (destroyingiTween, new Vector2 (8, 8), 0.5f);
			StartCoroutine (destroyiTween (destroyingiTween, 0.5f));
		}
	}

	IEnumerator destroyiTween (GameObject gameObject, float time) {
		yield return new WaitForSecondsRealtime (time);
		var components = gameObject.GetComponents<iTween> ();
		foreach (var component in components) {
			Destroy (component);
		}
	}

	void OnDisable () {
		// Stops a shake still running when the card is hidden before the delayed removal.
		if (destroyingiTween != null) {
			var components = destroyingiTween.GetComponents<iTween> ();
			foreach (var component in components) {
				Destroy (component);
			}
		}
	}

	public void activeButtonClicked () {
		weapon.setActive ();
		updateUIAll ();
		GetComponentInParent<ShopCoinController> ().changedWeapon = true;
	}

	void updateUIAll () {
		var controllers = FindObjectsOfType<WeaponItemController> ();
		foreach (var controller in controllers) {
			controller.updateUI ();
		}
	}

}
