/*
 * Stores daily-reward progress in PlayerPrefs. A key named after today's date in dd/MM/yyyy form
 * marks today as claimed, and the day-ID key counts claims. setTodayRewarded increments that
 * counter at most once per date, and on a claimed date getDayID subtracts one so it returns the
 * slot just claimed. For example, after the first claim the counter is 1: getDayID returns 0 for
 * the rest of that day and 1 on the next date.
 */
using UnityEngine;
using System;

public static class DailyRewardPref
{
    static string TODAY_REWARD = "todayReward";
    static string TODAY_REWARD_DAY_ID = "todayRewardDayID";

    public static bool isTodayRewarded ()
    {
        string today = DateTime.Now.ToString("dd/MM/yyyy");
        if (PlayerPrefs.HasKey(today))
        {
            return true;
        }

        return false;
    }

    public static void setTodayRewarded()
    {
        string today = DateTime.Now.ToString("dd/MM/yyyy");

        if(!PlayerPrefs.HasKey(today))
        {
            setDayID(getDayID() + 1);
            PlayerPrefs.SetInt(today, 1);
            PlayerPrefs.Save();
        }
    }

    public static int getDayID()
    {
        string today = DateTime.Now.ToString("dd/MM/yyyy");

        if (!PlayerPrefs.HasKey(today))
        {
            return PlayerPrefs.GetInt(TODAY_REWARD_DAY_ID, 0);
        }
        else
        {
            return PlayerPrefs.GetInt(TODAY_REWARD_DAY_ID, 0) - 1;
        }
    }

    static void setDayID (int id)
    {
        PlayerPrefs.SetInt(TODAY_REWARD_DAY_ID, id);
        PlayerPrefs.Save();
    }
}
