/*
 * Declares the message types for the survival game and a static StartGame that forwards every
 * argument to FOnSurvivalSimulation.StartGame. Unlike countdown, the finish information carries
 * isWin. The caller gets a playerDead handler by ref instead of a countdown-complete one.
 */
using UnityEngine;

public static class FOnSurvival
{
    public class CompetitorScoreInformation
    {
        public int index;
        public int newKills;
    }

    public class PlayerAddScoreInformation
    {
        public int score;
        public bool isHeadshot;
    }

    public class SurvivalStartInformation
    {
        public float startAfter;
    }

    public class SurvivalFinishInformation
    {
        public bool isWin;

        public int scorePoint;
        public int headshotCount;
        public int killCount;
        public int coinAdd;
    }

    /// <summary>
    /// The three ref parameters hold the simulator's handlers only after this returns. The caller
    /// invokes them to report score, death or an abrupt exit.
    /// </summary>
    public static void StartGame(System.Action<SurvivalStartInformation> startEventHandler, ref System.Action<PlayerAddScoreInformation> playerAddScoreEventHandler, System.Action<CompetitorScoreInformation> competitorScoreEventHandler, ref System.Action playerDeadEventHandler, System.Action<SurvivalFinishInformation> finishEventHandler, ref System.Action playerBehaviourErrorEventHandler, System.Action backToPlayHomeScreenEventHandler)
    {
        FOnSurvivalSimulation.StartGame(startEventHandler, ref playerAddScoreEventHandler, competitorScoreEventHandler, ref playerDeadEventHandler, finishEventHandler, ref playerBehaviourErrorEventHandler, backToPlayHomeScreenEventHandler);
    }
}
