using UnityEngine;

/// <summary>
/// Base of every achievement; its state is kept in PlayerPrefs under the achievement's name.
/// </summary>
public abstract class ArchievementInterface : ScriptableObject
{
    public abstract string description();
    public abstract void resetArchievement();

    public bool isCompleted()
    {
        return PlayerPrefs.GetInt(name + " completed", 0) == 1;
    }

    public bool isClaimed()
    {
        return PlayerPrefs.GetInt(name + " claimed", 0) == 1;
    }

    public void claim()
    {
        PlayerPrefs.SetInt(name + " claimed", 1);
        PlayerPrefs.Save();
    }
}
