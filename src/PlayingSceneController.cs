/*
 * Keeps the most recently awoken instance in a static field, alongside a playerAlive flag.
 */
using UnityEngine;

public class PlayingSceneController : MonoBehaviour
{
    public static PlayingSceneController instance;
    public bool playerAlive = true;

    void Awake()
    {
        instance = this;
    }
}
