/*
 * Holds the persisted tutorial flags, each a boolean preference defaulting to false. resetGuide
 * clears the aim, bomb and item flags so those guides run again, and leaves StartGuideKey as it
 * was.
 */
using UnityEngine;

public static class GuidePref
{
    public static GameBooleanPreference StartGuideKey = new GameBooleanPreference("StartGuideKey", false);
    public static GameBooleanPreference AimGuideKey = new GameBooleanPreference("AimGuideKey", false);
    public static GameBooleanPreference BoomGuideKey = new GameBooleanPreference("BoomGuideKey", false);
    public static GameBooleanPreference AimItemKey = new GameBooleanPreference("AimItemKey", false);

    public static void resetGuide()
    {
        AimGuideKey.setValue(false);
        BoomGuideKey.setValue(false);
        AimItemKey.setValue(false);
    }
}
