using UnityEngine;

/// <summary>
/// Time stops while any StopTimeRegister is enabled and runs again when the last one goes.
/// </summary>
public class StopTimeRegister : MonoBehaviour
{
    void OnEnable()
    {
        Time.timeScale = 0;
    }

    void OnDisable()
    {
        foreach (StopTimeRegister other in FindObjectsOfType<StopTimeRegister>())
            if (other != this && other.enabled)
                return;
        Time.timeScale = 1;
    }
}
