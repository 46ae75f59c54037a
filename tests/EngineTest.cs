using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine stand-in, empty PlayerPrefs in a folder of its own, a ready ad network,
/// and the console captured, since analytics events and opened links are printed.
/// </summary>
public abstract class EngineTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    protected EngineTest()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        EngineHost.Reset();
        AdNetwork.rewardedVideoReady = true;
        AdNetwork.rewardedVideoWatched = true;
        AdNetwork.ShowBanner(true);
        Console.SetOut(output);
    }

    public virtual void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
    }

    /// <summary>A scene object, inactive when asked so that its fields can be set before Awake, as a scene file does.</summary>
    protected static GameObject newObject(string name, Transform parent = null, bool active = true, params Type[] components)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    protected static Text newText(string name, Transform parent, string text = "")
    {
        Text t = newObject(name, parent, true, typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>A press at (100, 100) and its release at (40, 20) on the next frame; returns the arrow that was shot last.</summary>
    protected static ArrowController dragAndRelease()
    {
        EngineHost.MouseDown(new Vector3(100, 100, 0));
        EngineHost.Step();
        EngineHost.MouseUp(new Vector3(40, 20, 0));
        EngineHost.Step();
        ArrowController[] arrows = UnityEngine.Object.FindObjectsOfType<ArrowController>();
        return arrows[arrows.Length - 1];
    }

    /// <summary>What the physics engine does when a body it moved meets a collider.</summary>
    protected static void collide(Component body, Collider2D with)
    {
        body.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(with));
    }

    protected static Transform newCanvas() { return newObject("Canvas", null, true, typeof(Canvas)).transform; }
}
