/*
 * Declares the message types exchanged between the countdown game and its server simulator, and a
 * static StartGame that passes every argument unchanged to FOnCountdownSimulation.StartGame.
 * Information objects flow out through the plain Action parameters. The three ref parameters are
 * filled in by the callee with handlers that the caller invokes later.
 */
using UnityEngine;

public static class FOnCountdown
{
    public class CompetitorScoreInformation
    {
        public int index;
        public int coin;
    }

    public class PlayerAddScoreInformation
    {
        public int score;
        public bool isHeadshot;
    }

    public class CountdownStartInformation
    {
        public float startAfter;
    }

    public class CountdownFinishInformation
    {
        public int scorePoint;
        public int headshotCount;
        public int killCount;
        public int coinAdd;
    }

    /// <summary>
    /// Each layer passes the ref parameters on by ref, so the handlers reach the caller's own
    /// variables. They hold usable delegates only after this call returns.
    /// </summary>
    public static void StartGame(System.Action<CountdownStartInformation> startEventHandler, ref System.Action<PlayerAddScoreInformation> playerAddScoreEventHandler, System.Action<CompetitorScoreInformation> competitorScoreEventHandler, ref System.Action countdownCompleteEventHandler, System.Action<CountdownFinishInformation> finishEventHandler, ref System.Action playerBehaviourErrorEventHandler, System.Action backToPlayHomeScreenEventHandler)
    {
        FOnCountdownSimulation.StartGame(startEventHandler, ref playerAddScoreEventHandler, competitorScoreEventHandler, ref countdownCompleteEventHandler, finishEventHandler, ref playerBehaviourErrorEventHandler, backToPlayHomeScreenEventHandler);
    }
}
