using UnityEngine;

/// <summary>
/// Remembers which coin packs have been bought once, as an int flag per pack id.
/// </summary>
public static class ShopCoinFirstBuyController
{
    public static bool isIDHadBought(int id)
    {
        return PlayerPrefs.GetInt("coin pack bought " + id, 0) == 1;
    }
}
