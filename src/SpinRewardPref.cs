/*
 * Tracks the free-spin cooldown in memory as unscaled seconds since the last reset, plus a flag
 * for the ready popup.
 */
using UnityEngine;

public static class SpinRewardPref
{
    public static float MAX_SPIN_TIME = 1200;

    static float spinTime;
    public static bool readyToRewardProcessed = false;

    public static float getSpinTime()
    {
        return Time.unscaledTime - spinTime;
    }

    public static void resetSpinTime()
    {
        readyToRewardProcessed = false;
        spinTime = Time.unscaledTime;
    }
}
