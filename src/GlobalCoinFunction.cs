using UnityEngine;

public static class GlobalCoinFunction
{
    /// <summary>
    /// Asks the price server for the coin packs and hands the parsed list to the handler.
    /// </summary>
    public static void requestShopCoinValue(System.Action<ShopCoinInformation> handler)
    {
        CoinPriceServer.Request((answer) => handler(JsonUtility.FromJson<ShopCoinInformation>(answer)));
    }

    [System.Serializable]
    public class ShopCoinInformation
    {
        public ShopCoinItem[] items;
    }

    [System.Serializable]
    public class ShopCoinItem
    {
        public int coin;
        public string price;
    }
}
