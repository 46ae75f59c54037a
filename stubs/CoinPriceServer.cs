// Stand-in for the game's coin-price server: answers with coin_prices.json from beside the Stubs assembly.
using System;
using System.IO;

public static class CoinPriceServer
{
    /// <summary>On a later frame, calls onResponse with the text of coin_prices.json.</summary>
    public static void Request(Action<string> onResponse)
    {
        LaterFrame.call("CoinPriceServer request", () =>
            onResponse?.Invoke(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "coin_prices.json"))));
    }
}
