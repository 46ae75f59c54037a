/*
 * Checks the daily reward calendar: which days are ticked, what pressing collect pays and records,
 * and when checkDailyReward opens the calendar at all. The coin text, PlayerPrefs and the printed
 * analytics events are used to check the results.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DailyRewardTests : EngineTest
{
    [Fact]
    public void CalendarTicksTodayAndCollectGrantsTheDaysBundle()
    {
        // Today's reward is day 3, so days 0 to 2 show a tick and days 3 to 6 still show their day
        // text.
        PlayerPrefs.SetInt("todayRewardDayID", 3);
        Transform canvas = newCanvas();
        Text coins = newText("Coin", canvas, "0");
        // The coin text gets both components so that the paid coins show in its text after the
        // one-second run.
        coins.gameObject.AddComponent<TextValueCountTo>();
        coins.gameObject.AddComponent<CoinController>();

        DailyRewardController.checkDailyReward();
        EngineHost.Step();
        var daily = canvas.GetComponentInChildren<DailyRewardController>();
        Assert.Equal(canvas, daily.transform.parent);
        for (int i = 0; i < 7; i++)
        {
            Assert.Equal(i < 3, daily.items[i].tick.gameObject.activeSelf);
            Assert.Equal(i >= 3, daily.items[i].dayText.gameObject.activeSelf);
        }

        daily.CollectButton();
        EngineHost.Run(1);
        Assert.Equal("700", coins.text);
        Assert.Equal(1, GamePref.getSA());
        Assert.Equal(1, GamePref.getShield());
        Assert.Equal(0, GamePref.getHealth() + GamePref.getFreeze());
        Assert.Equal(4, PlayerPrefs.GetInt("todayRewardDayID"));
        Assert.False(daily.gameObject.activeSelf);
        Assert.Contains("Analytics event: dailyrewarded_3", output.ToString());
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void CalendarOpensOnlyForAnUnclaimedTodayBeforeTheSeventhDay()
    {
        newCanvas();
        // Day 7 opens no calendar, but day 6 does; after day 6 is claimed the stored day is 7
        // again and nothing opens.
        PlayerPrefs.SetInt("todayRewardDayID", 7);
        DailyRewardController.checkDailyReward();
        Assert.Null(Object.FindObjectOfType<DailyRewardController>());

        PlayerPrefs.SetInt("todayRewardDayID", 6);
        DailyRewardController.checkDailyReward();
        var daily = Object.FindObjectOfType<DailyRewardController>();
        // Pressed twice: the test expects these totals, the day moved once to 7, and the day 6
        // event printed twice.
        daily.CollectButton();
        daily.CollectButton();
        Assert.Equal(1000, GamePref.getCoin());
        Assert.Equal(2, GamePref.getHealth());
        Assert.Equal(2, GamePref.getShield());
        Assert.Equal(7, PlayerPrefs.GetInt("todayRewardDayID"));
        Assert.Equal(2, output.ToString().Split("dailyrewarded_6").Length - 1);

        DailyRewardController.checkDailyReward();
        Assert.Null(Object.FindObjectOfType<DailyRewardController>());
    }
}
