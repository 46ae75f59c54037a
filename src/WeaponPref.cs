/*
 * Defines the ten shop weapons and keeps purchase and selection state in PlayerPrefs. The active
 * weapon is one int under ACTIVE_WEAPON that holds a weapon's ID and defaults to 0, so weapon 0 is
 * active and owned from the start. Ownership is a flag of 1 stored under OWN_WEAPON plus the
 * weapon's string id.
 */
using UnityEngine;

public static class WeaponPref {

	private static string ACTIVE_WEAPON = "WP.a";
	private static string OWN_WEAPON = "WP.t";

	public class WeaponProperty {
		public string id;
		public string name;
		public string delayTime;
		public string powerInfo;
		/// <summary>
		/// ID is the number stored as the active weapon, while id is the string used in the
		/// ownership key and the sprite name.
		/// </summary>
		public int ID;
		public int cost;
		public float damage;

		public WeaponProperty (int id, string s, string n, int c, float d, string dt, string pi) {
			ID = id;
			this.id = s;
			cost = c;
			name = n;
			damage = d;
			delayTime = dt;
			powerInfo = pi;
		}

		public bool isActive () {
			return PlayerPrefs.GetInt (ACTIVE_WEAPON, 0) == ID;
		}

		public void setActive () {
			PlayerPrefs.SetInt (ACTIVE_WEAPON, ID);
			PlayerPrefs.Save ();
		}

		public bool isTakeOwn () {
			if (ID == 0) {
				return true;
			}
			return PlayerPrefs.GetInt (OWN_WEAPON + this.id, 0) == 1;
		}

		public bool buy (bool ads = false) {
			// The ads path grants the weapon without coins and saves at once.
			if (ads) {
				PlayerPrefs.SetInt (OWN_WEAPON + this.id, 1);
				PlayerPrefs.Save ();
				return true;
			}
			// Needs at least the full cost; for example, 12000 coins buys the 12000 spear and
			// leaves 0. This path makes no PlayerPrefs.Save call of its own.
			if (GamePref.getCoin () >= this.cost) {
				PlayerPrefs.SetInt (OWN_WEAPON + this.id, 1);
				GamePref.addCoin (-(this.cost));
				return true;
			}
			return false;
		}

	}

	/// <summary>
	/// Each entry's ID equals its array position, which keeps indexing by WeaponID consistent with
	/// the stored active ID. Names and power text are read from GameLanguage when the class first
	/// initialises.
	/// </summary>
	public static WeaponProperty[] weapons = new WeaponProperty[] {
		new WeaponProperty(0, "StickmanArcher", GameLanguage.getText("ShopWeaponArcherName"), 1000, 0.3f, "0.3s", "x2 <color=#73d0de>" + GameLanguage.getText("ShopWeaponPropertyPowerTypeNumber") + "</color>"),
		new WeaponProperty(1, "StickmanAxe", GameLanguage.getText("ShopWeaponAxeName"), 30000, 0.5f, "0.35s", "x2 <color=#73d0de>" + GameLanguage.getText("ShopWeaponPropertyPowerTypeDamage") + "</color>"),
		new WeaponProperty(2, "StickmanKnife", GameLanguage.getText("ShopWeaponKnifeName"), 20000, 0.5f, "0.25s", "x2 <color=#73d0de>" + GameLanguage.getText("ShopWeaponPropertyPowerTypeNumber") + "</color>"),
		new WeaponProperty(3, "StickmanTenis", GameLanguage.getText("ShopWeaponTenisName"), 6000, 0.2f, "0.12s", "x2 <color=#73d0de>" + GameLanguage.getText("ShopWeaponPropertyPowerTypeDamage") + "</color>"),
		new WeaponProperty(4, "StickmanSpear", GameLanguage.getText("ShopWeaponSpearName"), 12000, 0.3f, "0.15s", "x2 <color=#73d0de>" + GameLanguage.getText("ShopWeaponPropertyPowerTypeDamage") + "</color>"),
		new WeaponProperty(5, "StickmanGrenade", GameLanguage.getText("ShopWeaponGrenadeName"), 80000, 1.0f, "0.5s", "x3 <color=#73d0de>" + GameLanguage.getText("ShopWeaponPropertyPowerTypeNumber") + "</color>"),
		new WeaponProperty(6, "StickmanMagicCard", GameLanguage.getText("ShopWeaponMagicCardName"), 25000, 0.4f, "0.25s", "x3 <color=#73d0de>" + GameLanguage.getText("ShopWeaponPropertyPowerTypeNumber") + "</color>"),
		new WeaponProperty(7, "StickmanBrick", GameLanguage.getText("ShopWeaponBrickName"), 45000, 0.6f, "0.3s", "x2 <color=#73d0de>" + GameLanguage.getText("ShopWeaponPropertyPowerTypeDamage") + "</color>"),
		new WeaponProperty(8, "StickmanBottle", GameLanguage.getText("ShopWeaponBottleName"), 8000, 0.3f, "0.2s", "x2 <color=#73d0de>" + GameLanguage.getText("ShopWeaponPropertyPowerTypeDamage") + "</color>"),
		new WeaponProperty(9, "StickmanShovel", GameLanguage.getText("ShopWeaponShovelName"), 40000, 0.6f, "0.4s", "x2 <color=#73d0de>" + GameLanguage.getText("ShopWeaponPropertyPowerTypeDamage") + "</color>"),
	};

	/// <summary>
	/// Returns null only when the stored active ID matches no weapon, such as a value outside 0 to
	/// 9.
	/// </summary>
	public static WeaponProperty getCurrentActiveWeapon () {
		foreach (var weapon in weapons) {
			if (weapon.isActive ()) {
				return weapon;
			}
		}
		return null;
	}

}
