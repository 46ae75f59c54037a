using UnityEngine;

public static class FOnUsername
{
    /// <summary>
    /// The player's name from PlayerPrefs, "Player" until one is set.
    /// </summary>
    public static string getUsername()
    {
        return PlayerPrefs.GetString("username", "Player");
    }
}
