// Part of the outside stand-ins (ad network, coin-price server): calls back on a later frame, as an answer from afar would.
using System;
using UnityEngine;

sealed class LaterFrame : MonoBehaviour
{
    Action callback;

    /// <summary>Calls back in the first Update of a new object kept across scene loads, then removes that object.</summary>
    public static void call(string name, Action callback)
    {
        GameObject go = new GameObject(name);
        UnityEngine.Object.DontDestroyOnLoad(go);
        go.AddComponent<LaterFrame>().callback = callback;
    }

    void Update()
    {
        Action call = callback;
        callback = null;
        try { call?.Invoke(); }
        finally { Destroy(gameObject); }
    }
}
