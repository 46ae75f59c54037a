/*
 * Defines the matchmaking request and result types, and a static findCompetitor that forwards
 * every argument to FOnFindCompetitorSimulation.findCompetitor. cancelEventHandler is passed by
 * ref so that the caller receives the cancel action the simulator builds.
 */
using UnityEngine;

public static class FOnFindCompetitor
{
    /// <summary>
    /// Public and not readonly, so any code can change this half-second value.
    /// </summary>
    public static float DELAY_BEFORE_LOADING_MATCH = .5f;

    [System.Serializable]
    public class FindCompetitorInformation
    {
        public Type playMode;

        [System.Serializable]
        public enum Type
        {
            Survival,
            Countdown
        }

        public BetType betType;

        [System.Serializable]
        public enum BetType
        {
            Single,
            All_in
        }
    }

    public class PairedInformation
    {
        public string name;

        public int betcoin;
    }

    public static void findCompetitor(FindCompetitorInformation information, System.Action<PairedInformation> competitorFoundEventHandler, System.Action connectionErrorEventHandler, ref System.Action cancelEventHandler)
    {
        FOnFindCompetitorSimulation.findCompetitor(information, competitorFoundEventHandler, connectionErrorEventHandler, ref cancelEventHandler);
    }
}
