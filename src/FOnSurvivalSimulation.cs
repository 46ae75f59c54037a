/*
 * Simulates a survival server. StartGame builds a GameObject that persists across scene loads,
 * adds this component and runs _StartGame, which reports the start, schedules competitor events,
 * and returns score, death and error handlers through ref parameters. All handlers share captured
 * counters for score, headshots and kills. The match ends with a loss when the caller invokes the
 * death handler, or with a win when a 60-second timer fires first. Each ending destroys the
 * object, which stops the other pending coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FOnSurvivalSimulation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    public void _StartGame(System.Action<FOnSurvival.SurvivalStartInformation> startEventHandler, ref System.Action<FOnSurvival.PlayerAddScoreInformation> playerAddScoreEventHandler, System.Action<FOnSurvival.CompetitorScoreInformation> competitorScoreEventHandler, ref System.Action playerDeadEventHandler, System.Action<FOnSurvival.SurvivalFinishInformation> finishEventHandler, ref System.Action playerBehaviourErrorEventHandler, System.Action backToPlayHomeScreenEventHandler)
    {
        startEventHandler(new FOnSurvival.SurvivalStartInformation
        {
            startAfter = 1f
        });

        int scorePoint = 0;
        int headshotCount = 0;

        // Each reported hit adds its score and counts a headshot when flagged. For instance, hits
        // of 10 and 25 with one headshot leave 35 and 1 for the finish report.
        playerAddScoreEventHandler = (i) => {
            scorePoint += i.score;
            headshotCount += i.isHeadshot ? 1 : 0;
            print($"Push to server: add {i.score} score point and isHeadshot={i.isHeadshot}");
        };

        int killCount = 0;
        int coinAdd = 0;

        // Events are scheduled every 5 seconds up to 175, but the 60-second finish destroys the
        // object. So at most the events due before about 60 seconds arrive, and later ones are cut
        // off.
        for (int i = 0; i < 180; i += 5)
        {
            delay(() =>
            {
                killCount++;
                competitorScoreEventHandler(new FOnSurvival.CompetitorScoreInformation
                {
                    index = killCount,
                    newKills = coinAdd
                });
            }, i);
        }

        // A death before 60 seconds destroys the object, which stops the win timer, so only the
        // loss is sent.
        playerDeadEventHandler = () =>
        {
            print("Player dead");

            finishEventHandler(new FOnSurvival.SurvivalFinishInformation {
                isWin = false,

                scorePoint = scorePoint,
                headshotCount = headshotCount,
                killCount = killCount,
                coinAdd = coinAdd,
            });
            stopAllConnection();
        };

        // If the caller never reports death, this sends a win with the counters as they stand
        // after 60 seconds.
        delay(() =>
        {
            finishEventHandler(new FOnSurvival.SurvivalFinishInformation
            {
                isWin = true,

                scorePoint = scorePoint,
                headshotCount = headshotCount,
                killCount = killCount,
                coinAdd = coinAdd,
            });

            stopAllConnection();
        }, 60);

        playerBehaviourErrorEventHandler = () =>
        {
            print("Push to server: Player has exit suddenly");
            stopAllConnection();
        };
    }

    void stopAllConnection()
    {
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

    public static void StartGame(System.Action<FOnSurvival.SurvivalStartInformation> startEventHandler, ref System.Action<FOnSurvival.PlayerAddScoreInformation> playerAddScoreEventHandler, System.Action<FOnSurvival.CompetitorScoreInformation> competitorScoreEventHandler, ref System.Action playerDeadEventHandler, System.Action<FOnSurvival.SurvivalFinishInformation> finishEventHandler, ref System.Action playerBehaviourErrorEventHandler, System.Action backToPlayHomeScreenEventHandler)
    {
        FOnSurvivalSimulation g = new GameObject("Survival Server Simulator").AddComponent<FOnSurvivalSimulation>();
        DontDestroyOnLoad(g.gameObject);
        g._StartGame(startEventHandler, ref playerAddScoreEventHandler, competitorScoreEventHandler, ref playerDeadEventHandler, finishEventHandler, ref playerBehaviourErrorEventHandler, backToPlayHomeScreenEventHandler);
    }
}
