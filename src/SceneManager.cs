/*
 * Wraps Unity's scene loading with one method per scene, each loading a fixed scene name; because
 * this class shares the name SceneManager, the engine's class is written with its full namespace.
 */
using UnityEngine;

/// <summary>
/// The game's scene loads by name.
/// </summary>
public static class SceneManager
{
    public static void playingScene()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("PlayingScene");
    }

    public static void spin()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("SpinScene");
    }

    public static void startMenu()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("StartMenuScene");
    }
}
