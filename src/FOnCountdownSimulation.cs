/*
 * Stands in for a countdown game server. StartGame creates a GameObject that is kept across scene
 * loads, attaches this component and runs _StartGame on it. _StartGame reports the start,
 * schedules timed competitor events with coroutines, and hands back closures for score, error and
 * completion. Those closures share the running score, headshot and kill counters. Completion and
 * errors destroy the object, which also stops any coroutine still pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FOnCountdownSimulation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// startEventHandler is called before the ref handlers are assigned, so the start handler must
    /// not invoke those variables yet.
    /// </summary>
    public void _StartGame(System.Action<FOnCountdown.CountdownStartInformation> startEventHandler, ref System.Action<FOnCountdown.PlayerAddScoreInformation> playerAddScoreEventHandler, System.Action<FOnCountdown.CompetitorScoreInformation> competitorScoreEventHandler, ref System.Action countdownCompleteEventHandler, System.Action<FOnCountdown.CountdownFinishInformation> finishEventHandler, ref System.Action playerBehaviourErrorEventHandler, System.Action backToPlayHomeScreenEventHandler)
    {
        int scorePoint = 0;
        int headshotCount = 0;
        startEventHandler(new FOnCountdown.CountdownStartInformation
        {
            startAfter = 1f
        });

        // Score and headshot totals live only in locals captured by this closure, and the
        // completion handler reads the same variables.
        playerAddScoreEventHandler = (i) => {
            scorePoint += i.score;
            headshotCount += i.isHeadshot ? 1 : 0;
            print($"Push to server: add {i.score} score point and isHeadshot={i.isHeadshot}");
        };

        playerBehaviourErrorEventHandler = () => {
            print("Push to server: Player has exit suddenly");
            stopAllConnection();
        };

        int killed = 0;

        // Schedules 36 events at 0, 5, ..., 175 seconds. Each one increments killed, so the index
        // sent runs from 1 to 36 in order.
        for (int i = 0; i < 180; i += 5)
        {
            delay(() =>
            {
                killed++;
                competitorScoreEventHandler(new FOnCountdown.CompetitorScoreInformation
                {
                    index = killed
                });
            }, i);
        }

        // killCount reports how many competitor events had fired by then, for example 12 if
        // completion comes just after the 55-second one. coinAdd is fixed at 2.
        countdownCompleteEventHandler = () =>
        {
            print("Push to server: Countdown completed");
            finishEventHandler(new FOnCountdown.CountdownFinishInformation
            {
                scorePoint = scorePoint,
                coinAdd = 2,
                headshotCount = headshotCount,
                killCount = killed,
            });
            stopAllConnection();
        };
    }

    void stopAllConnection()
    {
        // Destroying the object stops this component's coroutines, so competitor events still
        // pending are never delivered.
        Destroy(gameObject);
    }

    void delay(System.Action handler, float time)
    {
        StartCoroutine(delayCoroutine(handler, time));
    }

    IEnumerator delayCoroutine(System.Action handler, float time)
    {
        yield return new WaitForSeconds(time);
        handler();
    }

    public static void StartGame (System.Action<FOnCountdown.CountdownStartInformation> startEventHandler, ref System.Action<FOnCountdown.PlayerAddScoreInformation> playerAddScoreEventHandler, System.Action<FOnCountdown.CompetitorScoreInformation> competitorScoreEventHandler, ref System.Action countdownCompleteEventHandler, System.Action<FOnCountdown.CountdownFinishInformation> finishEventHandler, ref System.Action playerBehaviourErrorEventHandler, System.Action backToPlayHomeScreenEventHandler)
    {
        FOnCountdownSimulation g = new GameObject("Countdown Server Simulator").AddComponent<FOnCountdownSimulation>();
        // The object is kept across scene loads so the scheduled timers keep running if the scene
        // changes.
        DontDestroyOnLoad(g.gameObject);
        g._StartGame(startEventHandler, ref playerAddScoreEventHandler, competitorScoreEventHandler, ref countdownCompleteEventHandler, finishEventHandler, ref playerBehaviourErrorEventHandler, backToPlayHomeScreenEventHandler);
    }
}
