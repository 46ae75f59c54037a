/*
 * Drives the spin wheel scene, the start-menu spin button and the ready notification under
 * simulated time. spinScene builds a wheel whose SpinEngine turns 720 degrees linearly over 2
 * seconds, plus three spin buttons whose Animator show flags reveal which spin is offered. segment
 * turns the wheel's final z angle into one of ten 36-degree segments, and rewards lists what each
 * one pays, so tests compare GamePref totals before and after. Cooldown checks reset the spin time
 * and read the countdown text down from 20:00.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SpinTests : EngineTest
{
    // Health, super damage, shield, freeze, coins for the ten wheel segments.
    static readonly int[][] rewards =
    {
        new[] { 0, 0, 0, 0, 250 }, new[] { 1, 0, 0, 0, 0 }, new[] { 0, 0, 0, 0, 450 }, new[] { 0, 5, 0, 0, 0 },
        new[] { 0, 0, 0, 0, 750 }, new[] { 0, 0, 0, 6, 0 }, new[] { 0, 0, 0, 0, 1200 }, new[] { 0, 0, 9, 0, 0 },
        new[] { 0, 0, 0, 0, 2100 }, new[] { 2, 2, 2, 2, 0 }
    };

    static int[] held()
    {
        return new[] { GamePref.getHealth(), GamePref.getSA(), GamePref.getShield(), GamePref.getFreeze(), GamePref.getCoin() };
    }

    /// <summary>
    /// Adds half a segment so the angle rounds to the nearest segment: 350 gives 368 / 36 = 10,
    /// which wraps to 0, and 100 gives 3.
    /// </summary>
    static int segment(SpinController wheel)
    {
        return (int)((wheel.transform.localRotation.eulerAngles.z + 18) / 36) % 10;
    }

    static bool shown(Transform button)
    {
        return button.GetComponent<Animator>().GetBool("show");
    }

    static string countdown(Component root)
    {
        return root.GetComponentInChildren<CountdownController>().GetComponent<Text>().text;
    }

    static SpinRewardController spinScene()
    {
        Transform root = newObject("Spin", newCanvas(), false, typeof(SpinRewardSceneController)).transform;
        GameObject wheel = newObject("Wheel", root);
        // A single 720-degree curve over 2 seconds, so each 3-second run in these tests outlasts
        // the spin.
        var curve = new SpinEngine.Curve { duration = 2, distance = 720, curve = AnimationCurve.Linear(0, 0, 1, 1) };
        SpinEngine engine = wheel.AddComponent<SpinEngine>();
        engine.curve = new SpinEngine.SequenceCurve { curves = new[] { curve } };
        engine.mark = newObject("Mark", root).transform;
        wheel.AddComponent<SpinController>();
        var c = root.gameObject.AddComponent<SpinRewardController>();
        c.spin = wheel.GetComponent<SpinController>();
        c.countdownPrefab = newText("Countdown", root).gameObject.AddComponent<CountdownController>();
        c.freeSpinButton = newObject("Free", root, true, typeof(Animator)).transform;
        c.videoSpinButton = newObject("Video", root, true, typeof(Animator)).transform;
        c.coinSpinButton = newObject("Coin", root, true, typeof(Animator)).transform;
        root.gameObject.SetActive(true);
        return c;
    }

    [Fact]
    public void FreeSpinAfterCooldownPaysTheSegmentTheWheelStopsOn()
    {
        SpinRewardPref.resetSpinTime();
        // Seeds Unity's random generator so the run repeats.
        Random.InitState(1);
        SpinRewardController c = spinScene();
        // Two seconds in, the text reads 19:58 and only the video and coin spins are offered. 1198
        // more seconds complete the cooldown and offer the free spin alone.
        EngineHost.Run(2, 1);
        Assert.False(AdNetwork.bannerShown);
        Assert.Equal("19:58", countdown(c));
        Assert.True(shown(c.videoSpinButton) && shown(c.coinSpinButton) && !shown(c.freeSpinButton));
        EngineHost.Run(1198, 1);
        Assert.True(shown(c.freeSpinButton) && !shown(c.videoSpinButton) && !shown(c.coinSpinButton));

        // The mark hides while spinning and returns at the stop, turned to (360 - 36i) mod 360,
        // which is 324 for segment 1. The extra 500 is the starting balance.
        c.freeSpin();
        GameObject mark = c.spin.engine.mark.gameObject;
        Assert.False(mark.activeSelf || shown(c.freeSpinButton));
        EngineHost.Run(3, 0.1f);
        int i = segment(c.spin);
        int[] expected = (int[])rewards[i].Clone();
        expected[4] += 500;
        Assert.Equal(expected, held());
        Assert.True(mark.activeSelf);
        Assert.Equal((360 - 36 * i) % 360, mark.transform.localRotation.eulerAngles.z, 3);
        Assert.True(shown(c.videoSpinButton) && shown(c.coinSpinButton) && !shown(c.freeSpinButton));
        Assert.Equal("20:00", countdown(c));

        // Back loads StartMenuScene and shows the banner again, which stays hidden in the spin
        // scene.
        c.GetComponent<SpinRewardSceneController>().backButton();
        EngineHost.Step();
        Assert.Equal("StartMenuScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(AdNetwork.bannerShown);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void EverySegmentPaysItsReward()
    {
        Random.InitState(0);
        SpinRewardController c = spinScene();
        EngineHost.Step();
        var seen = new bool[10];
        // Spins until all ten segments have come up, capped at 1000 tries. Each spin must add
        // exactly that segment's reward row.
        for (int n = 0; n < 1000 && seen.Contains(false); n++)
        {
            int[] before = held();
            c.spin.spin();
            EngineHost.Run(3, 0.25f);
            int i = segment(c.spin);
            seen[i] = true;
            Assert.Equal(before.Select((v, k) => v + rewards[i][k]), held());
        }
        Assert.DoesNotContain(false, seen);
    }

    [Fact]
    public void CoinSpinCostsFiveHundredAndVideoSpinNeedsAWatchedVideo()
    {
        SpinRewardPref.resetSpinTime();
        SpinRewardController c = spinScene();
        GameObject mark = c.spin.engine.mark.gameObject;
        EngineHost.Step();
        // 500 extra coins pay for one spin, and the second coinSpin while the wheel turns is
        // ignored, leaving 500.
        GamePref.addCoin(500);
        c.coinSpin();
        c.coinSpin();
        Assert.Equal(500, GamePref.getCoin());
        Assert.False(mark.activeSelf);
        EngineHost.Run(3, 0.1f);
        // Sets the balance to 499, one short of the price, so coinSpin does nothing and the mark
        // stays shown.
        GamePref.addCoin(499 - GamePref.getCoin());
        c.coinSpin();
        Assert.Equal(499, GamePref.getCoin());
        Assert.True(mark.activeSelf);

        // An unwatched video starts no spin; a watched one hides the mark by the next Step.
        AdNetwork.rewardedVideoWatched = false;
        c.videoSpin();
        EngineHost.Run(1);
        Assert.True(mark.activeSelf);
        AdNetwork.rewardedVideoWatched = true;
        c.videoSpin();
        EngineHost.Step();
        Assert.False(mark.activeSelf);
    }

    [Fact]
    public void StartMenuButtonCountsDownThenShowsMark()
    {
        SpinRewardPref.resetSpinTime();
        // The button counts down the same cooldown. When it ends, the mark shows and the countdown
        // object is removed.
        GameObject button = newObject("Spin Button", newCanvas(), false);
        var b = button.AddComponent<SpinButtonController>();
        b.countdownPrefab = newText("Countdown", button.transform).gameObject.AddComponent<CountdownController>();
        b.mark = newObject("Mark", button.transform).transform;
        button.SetActive(true);
        EngineHost.Run(2, 1);
        Assert.Equal("19:58", countdown(button.transform));
        Assert.False(b.mark.gameObject.activeSelf);
        EngineHost.Run(1198, 1);
        Assert.True(b.mark.gameObject.activeSelf);
        Assert.Null(button.GetComponentInChildren<CountdownController>());
    }

    [Fact]
    public void ReadyNotificationShowsOncePerCycleAndOpensSpinSceneOnce()
    {
        SpinRewardPref.resetSpinTime();
        Transform canvas = newCanvas();
        GameObject push = newObject("Push", canvas, true, typeof(SpinPushNotificationController));
        Assert.Null(Object.FindObjectOfType<SpinNotificationController>());
        // After a full cycle, re-enabling the push object shows one notification. Closing it and
        // re-enabling again must not reopen it in the same cycle.
        EngineHost.Run(SpinRewardPref.MAX_SPIN_TIME, 1);
        push.SetActive(false);
        push.SetActive(true);
        SpinNotificationController note = Object.FindObjectOfType<SpinNotificationController>();
        note.close();
        push.SetActive(false);
        push.SetActive(true);
        Assert.False(note.gameObject.activeSelf);

        // A new cycle reuses that same notification object rather than adding another.
        SpinRewardPref.resetSpinTime();
        EngineHost.Run(SpinRewardPref.MAX_SPIN_TIME, 1);
        push.SetActive(false);
        push.SetActive(true);
        Assert.Single(Object.FindObjectsOfType<SpinNotificationController>());
        Assert.True(note.gameObject.activeSelf);

        // Keeps the canvas across loads so note survives into SpinScene. A second click there must
        // not reload the scene, which the new Wheel object still existing shows.
        Object.DontDestroyOnLoad(canvas);
        note.ButtonClicked();
        EngineHost.Step();
        Assert.Equal("SpinScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        GameObject inScene = newObject("Wheel");
        note.ButtonClicked();
        EngineHost.Step();
        Assert.False(inScene == null);
    }
}
