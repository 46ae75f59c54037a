/*
 * Holds the shop's coin packs, each a coin amount and a price string, cached in PlayerPrefs as
 * JSON under the INFOR key. The first read of current loads that cache and requests fresh values
 * from GlobalCoinFunction. The reply replaces the cached object, is saved, and fires onUpdate so
 * listeners redraw.
 */
using System;
using UnityEngine;

public static class ShopCoinPref {

	private static string INFOR = "CoinInformation";

	private static GlobalCoinFunction.ShopCoinInformation info;
	public static GlobalCoinFunction.ShopCoinInformation current {
		get {
			if (info == null) {
				info = getCoinsInformation ();
				GlobalCoinFunction.requestShopCoinValue (handle_request);
			}
			return info;
		}
	}

	public static GlobalCoinFunction.ShopCoinInformation getCoinsInformation () {
		var jsonString = PlayerPrefs.GetString (INFOR);
		var infos = JsonUtility.FromJson<GlobalCoinFunction.ShopCoinInformation> (jsonString);
		// When the stored string yields no object or no items array, the eight built-in packs are
		// used, and they are not saved here.
		if (infos == null || infos.items == null) {
			infos = new GlobalCoinFunction.ShopCoinInformation ();
			infos.items = new GlobalCoinFunction.ShopCoinItem[8] {
				new GlobalCoinFunction.ShopCoinItem () { coin = 3500, price = "0.99" },
					new GlobalCoinFunction.ShopCoinItem () { coin = 11000,price = "2.99" },
					new GlobalCoinFunction.ShopCoinItem () { coin = 19000,price = "4.99" },
					new GlobalCoinFunction.ShopCoinItem () { coin = 28000,price = "6.99" },
					new GlobalCoinFunction.ShopCoinItem () { coin = 40000,price = "9.99" },
					new GlobalCoinFunction.ShopCoinItem () { coin = 90000,price = "19.99" },
					new GlobalCoinFunction.ShopCoinItem () { coin = 150000,price = "29.99" },
					new GlobalCoinFunction.ShopCoinItem () { coin = 210000,price = "39.99" },
			};
		}
		return infos;
	}

	public static void setCoinInformation (GlobalCoinFunction.ShopCoinInformation i) {
		PlayerPrefs.SetString (INFOR, JsonUtility.ToJson (i));
		PlayerPrefs.Save ();
	}

	static void handle_request (GlobalCoinFunction.ShopCoinInformation i) {
		info = i;
		setCoinInformation (i);
		onUpdate ();
	}

	/// <summary>
	/// Starts as an empty handler so it can be invoked without a null check; listeners attach with
	/// +=.
	/// </summary>
	public static Action onUpdate = _onUpdate;

	static void _onUpdate () {

	}

}
