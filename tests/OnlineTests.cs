using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Bet = FOnFindCompetitor.FindCompetitorInformation.BetType;
using Score = FOnSurvival.PlayerAddScoreInformation;
using CountdownScore = FOnCountdown.PlayerAddScoreInformation;

public class OnlineTests : EngineTest
{
    OnlineTopPlayerArranger arranger;
    ScrollRect scroll;

    void buildLeaderboard()
    {
        // The board and panel start inactive so the arranger's spacing, curves and row templates
        // are set before anything wakes.
        var board = newObject("Top Players", null, false, typeof(Animator), typeof(OnlineTopPlayerController));
        var panel = newObject("Panel", board.transform, false);
        scroll = newObject("Scroll", panel.transform, true, typeof(ScrollRect)).GetComponent<ScrollRect>();
        ((RectTransform)scroll.transform).sizeDelta = new Vector2(300, 200);
        var content = newObject("Content", scroll.transform, true, typeof(RectTransform));
        scroll.content = (RectTransform)content.transform;
        arranger = content.AddComponent<OnlineTopPlayerArranger>();
        arranger.paddingTop = 10;
        arranger.space = 50;
        arranger.paddingBottom = 20;
        arranger.playerMoveCurve = arranger.anotherPlayerMoveUpCurve = arranger.anotherPlayerMoveDownCurve = AnimationCurve.Linear(0, 0, 1, 1);
        arranger.player = row("Player", content.transform);
        arranger.anotherPlayer = row("Another", content.transform);
        var controller = board.GetComponent<OnlineTopPlayerController>();
        controller.panel = panel.transform;
        controller.arranger = arranger;
        board.SetActive(true);
    }

    static OnlineTopPlayerItemController row(string name, Transform parent)
    {
        var item = newObject(name, parent, true, typeof(RectTransform), typeof(OnlineTopPlayerItemController)).GetComponent<OnlineTopPlayerItemController>();
        item.number = newText("Number", item.transform);
        item.playerName = newText("Name", item.transform);
        item.score = newText("Score", item.transform);
        return item;
    }

    OnlineTopPlayerItemController[] rows()
    {
        return arranger.GetComponentsInChildren<OnlineTopPlayerItemController>();
    }

    /// <summary>
    /// The y the test expects for row i: slot(0) = -35 and slot(2) = -(10 + 25 + 100) = -135.
    /// </summary>
    static float slot(int i) { return -(10 + 25 + 50 * i); }

    [Fact]
    public void LeaderboardShowsTheListAndAnimatesTheMoveFromTheSavedRank()
    {
        buildLeaderboard();
        // The first show puts the player at rank 3 in the third row and saves index 2.
        EngineHost.Run(1);
        Assert.Equal("#3", rows()[2].number.text);
        var earlier = FOnTopPlayer.getPlayerList();
        Assert.Equal(2, earlier.playerIndex);
        Assert.Empty(EngineHost.errors);

        // With the saved index moved to 6, the player's row (a clone) starts at slot(6) labelled
        // #7. After three seconds it is at slot(2) labelled #3, with every row in its own slot.
        earlier.playerIndex = 6;
        FOnTopPlayer.setPlayerList(earlier);
        EngineHost.Reset();
        buildLeaderboard();
        EngineHost.Step();
        var shown = rows();
        Assert.Equal(15, shown.Length);
        Assert.Equal("Player(Clone)", shown[2].name);
        Assert.Equal("#7", shown[2].number.text);
        Assert.Equal(slot(6), shown[2].rectTransform.anchoredPosition.y);

        EngineHost.Run(3);
        Assert.Equal(new[] { "#1", "ABC", "1201" }, new[] { shown[0].number.text, shown[0].playerName.text, shown[0].score.text });
        Assert.Equal("#3", shown[2].number.text);
        for (int i = 0; i < 15; i++)
            Assert.Equal(slot(i), shown[i].rectTransform.anchoredPosition.y);
        // The scroll ends at 1 - 35/580, about 0.9397, and the saved index is 2 again.
        Assert.Equal(1 - 35f / 580, scroll.verticalNormalizedPosition, 4);
        Assert.Equal(2, FOnTopPlayer.getPlayerList().playerIndex);
        Assert.Empty(EngineHost.errors);

        // The saved list was longer and had the player past the end of the new one.
        var longer = new List<FOnTopPlayer.PlayerInformation>(earlier.playersInformation);
        // Pads the list to 18 entries with ranks counting up from 26 and saves index 17. With 15
        // rows shown, the player's row starts in the last slot, slot(14), and reaches slot(2)
        // within five seconds.
        for (int rank = 26; longer.Count < 18; rank++)
            longer.Add(new FOnTopPlayer.PlayerInformation { rank = rank });
        FOnTopPlayer.setPlayerList(new FOnTopPlayer.PlayerList { playerIndex = 17, playersInformation = longer.ToArray() });
        EngineHost.Reset();
        buildLeaderboard();
        EngineHost.Step();
        Assert.Equal(slot(14), rows()[2].rectTransform.anchoredPosition.y);
        EngineHost.Run(5);
        Assert.Equal(slot(2), rows()[2].rectTransform.anchoredPosition.y);
        Assert.Empty(EngineHost.errors);
    }

    static FOnFindCompetitor.FindCompetitorInformation search(Bet bet)
    {
        return new FOnFindCompetitor.FindCompetitorInformation { betType = bet };
    }

    [Fact]
    public void MatchmakingReportsTheBetAfterThreeSecondsAndCancelStopsIt()
    {
        // With 2000 coins, a single bet is reported only after three seconds (2.9 is too early,
        // 3.1 is not), with a bet of 1000.
        GamePref.addCoin(2000);
        FOnFindCompetitor.PairedInformation found = null;
        Action cancel = null;
        FOnFindCompetitor.findCompetitor(search(Bet.Single), p => found = p, null, ref cancel);
        EngineHost.Run(2.9f);
        Assert.Null(found);
        EngineHost.Run(0.2f);
        Assert.Equal(1000, found.betcoin);

        found = null;
        FOnFindCompetitor.findCompetitor(search(Bet.Single), p => found = p, null, ref cancel);
        EngineHost.Run(1);
        // Cancelling after one second means the callback never runs.
        cancel();
        EngineHost.Run(5);
        Assert.Null(found);

        var bets = new List<int>();
        // Two all-in searches, started before and after adding 8000 coins, report 2500 and 6572 in
        // that order.
        FOnFindCompetitor.findCompetitor(search(Bet.All_in), p => bets.Add(p.betcoin), null, ref cancel);
        GamePref.addCoin(8000);
        FOnFindCompetitor.findCompetitor(search(Bet.All_in), p => bets.Add(p.betcoin), null, ref cancel);
        EngineHost.Run(4);
        Assert.Equal(new[] { 2500, 6572 }, bets);
        Assert.Empty(EngineHost.errors);
    }

    /// <summary>
    /// Set by each startSurvival call; addScore, dead and exit are the callbacks handed back
    /// through ref.
    /// </summary>
    List<int> kills;
    List<FOnSurvival.SurvivalFinishInformation> results;
    Action<Score> addScore;
    Action dead;
    Action exit;

    void startSurvival()
    {
        kills = new List<int>();
        results = new List<FOnSurvival.SurvivalFinishInformation>();
        FOnSurvival.StartGame(s => { }, ref addScore, c => kills.Add(c.index), ref dead, results.Add, ref exit, null);
    }

    [Fact]
    public void SurvivingSixtySecondsReportsAWinWithTheScores()
    {
        startSurvival();
        // Scores of 10 (a headshot) and 5 give 15 points and one headshot. The match has not ended
        // at 59.5 seconds but has at 60.5, and the win reports 13 kills.
        addScore(new Score { score = 10, isHeadshot = true });
        EngineHost.Run(30);
        addScore(new Score { score = 5 });
        EngineHost.Run(29.5f);
        Assert.Empty(results);
        EngineHost.Run(1);
        var result = Assert.Single(results);
        Assert.True(result.isWin);
        Assert.Equal(new[] { 15, 1, 13 }, new[] { result.scorePoint, result.headshotCount, result.killCount });

        // Running on adds neither a second report nor more competitor kills.
        EngineHost.Run(200, 1);
        Assert.Single(results);
        Assert.Equal(13, kills.Count);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void SurvivalDeathReportsALossAndAnExitEndsTheMatchSilently()
    {
        startSurvival();
        addScore(new Score { score = 7, isHeadshot = true });
        EngineHost.Run(12);
        // Death at 12 seconds reports one loss with 7 points, one headshot and 3 kills.
        dead();
        var result = Assert.Single(results);
        Assert.False(result.isWin);
        Assert.Equal(new[] { 7, 1, 3 }, new[] { result.scorePoint, result.headshotCount, result.killCount });
        EngineHost.Run(200, 1);
        Assert.Single(results);
        Assert.Equal(3, kills.Count);

        startSurvival();
        EngineHost.Run(1);
        // Exiting after one second reports nothing and keeps the single kill from before it.
        exit();
        EngineHost.Run(200, 1);
        Assert.Empty(results);
        Assert.Single(kills);
    }

    [Fact]
    public void CountdownReportsKillsEveryFiveSecondsAndTheTotalsWithTwoCoins()
    {
        var competitor = new List<int>();
        var results = new List<FOnCountdown.CountdownFinishInformation>();
        Action<CountdownScore> add = null;
        Action complete = null, error = null;
        FOnCountdown.StartGame(s => { }, ref add, c => competitor.Add(c.index), ref complete, results.Add, ref error, null);
        // Scores of 3 (a headshot) and 4 sum to 7; by 4.9 seconds one competitor kill has arrived,
        // and by 11.9 three.
        add(new CountdownScore { score = 3, isHeadshot = true });
        add(new CountdownScore { score = 4 });
        EngineHost.Run(4.9f);
        Assert.Equal(new[] { 1 }, competitor);
        EngineHost.Run(7);
        Assert.Equal(new[] { 1, 2, 3 }, competitor);

        // Completing reports 7 points, one headshot, 3 kills and 2 coins, exactly once.
        complete();
        var result = Assert.Single(results);
        Assert.Equal(new[] { 7, 1, 3, 2 }, new[] { result.scorePoint, result.headshotCount, result.killCount, result.coinAdd });
        EngineHost.Run(200, 1);
        Assert.Single(results);
        Assert.Equal(3, competitor.Count);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void RecordsAndTopListAreHandedOverAndSavedOnesReadBack()
    {
        FOnPlayerRecord.Records handed = null;
        // The record request returns 0 wins at once and hands 100 wins to the callback; the top
        // list request returns null and hands over 15 entries.
        Assert.Equal(0, FOnPlayerRecord.requestPlayerRecord(r => handed = r).win);
        Assert.Equal(100, handed.win);
        FOnTopPlayer.PlayerList list = null;
        Assert.Null(FOnTopPlayer.requestTopPlayerInformation(l => list = l));
        Assert.Equal(15, list.playersInformation.Length);

        handed.win = 101;
        FOnPlayerRecord.saveRecord(handed);
        list.playersInformation[4].coin = 750;
        FOnTopPlayer.setPlayerList(list);
        // After both are saved and the engine reset, requests return the saved data directly,
        // compared as JSON.
        EngineHost.Reset();
        Assert.Equal(JsonUtility.ToJson(handed), JsonUtility.ToJson(FOnPlayerRecord.requestPlayerRecord(r => { })));
        Assert.Equal(JsonUtility.ToJson(list), JsonUtility.ToJson(FOnTopPlayer.requestTopPlayerInformation(l => { })));
    }
}
