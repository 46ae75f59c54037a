// Stand-in for the game's coin-price server: answers with coin_prices.json from beside the Stubs assembly.
using System;
using System.IO;
using UnityEngine;

public static class CoinPriceServer
{
    /// <summary>On a later frame, calls onResponse with the text of coin_prices.json.</summary>
    public static void Request(Action<string> onResponse)
    {
        GameObject go = new GameObject("CoinPriceServer request");
        UnityEngine.Object.DontDestroyOnLoad(go);
        go.AddComponent<LaterFrame>().callback = () =>
            onResponse?.Invoke(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "coin_prices.json")));
    }

    // Calls back in its first Update, then removes its GameObject.
    private sealed class LaterFrame : MonoBehaviour
    {
        public Action callback;

        private void Update()
        {
            Action call = callback;
            callback = null;
            try { call?.Invoke(); }
            finally { Destroy(gameObject); }
        }
    }
}
