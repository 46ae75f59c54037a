/*
 * Simulates matchmaking. findCompetitor creates a GameObject that persists across scene loads,
 * adds this component and calls _findCompetitor. That method logs the request, hands back a cancel
 * action, and three seconds later reports a paired opponent whose bet is derived from the player's
 * coin and bet type. Either cancelling or reporting destroys the object, so cancelling first stops
 * the pending report.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FOnFindCompetitorSimulation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    public void _findCompetitor(FOnFindCompetitor.FindCompetitorInformation information, System.Action<FOnFindCompetitor.PairedInformation> competitorFoundEventHandler, System.Action connectionErrorEventHandler, ref System.Action cancelEventHandler)
    {
        // The coin is read once here, and the bet later uses this value even if the stored coin
        // changes during the three seconds.
        int coin = GamePref.getCoin();
        print($"Push to server: Player name:{FOnUsername.getUsername()} - Total coin: {coin} - Gameplay mode: {information.playMode} - Bet type: {information.betType}");

        cancelEventHandler = () =>
        {
            print("User cancel Find");
            stopAllConnection();
        };

        int rng = 6572;

        delay(() =>
        {
            competitorFoundEventHandler(new FOnFindCompetitor.PairedInformation
            {
                name = "Donaln Trump",
                betcoin = getBetcoin(information.betType, coin, rng)
            });
            stopAllConnection();
        }, 3);
    }

    void stopAllConnection()
    {
        Destroy(gameObject);
    }

    int getBetcoin(FOnFindCompetitor.FindCompetitorInformation.BetType type, int playerCoin, int rng)
    {
        // The bet is the lower of the player's coin and rng, and Single also caps it at 1000. With
        // rng at 6572 and 5000 coins, Single gives 1000 and All_in gives 5000, while 300 coins
        // gives 300 for both.
        int betCoin = Mathf.Min(playerCoin, rng);
        if (type == FOnFindCompetitor.FindCompetitorInformation.BetType.Single)
            betCoin = Mathf.Min(betCoin, 1000);
        return betCoin;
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

    public static void findCompetitor(FOnFindCompetitor.FindCompetitorInformation information, System.Action<FOnFindCompetitor.PairedInformation> competitorFoundEventHandler, System.Action connectionErrorEventHandler, ref System.Action cancelEventHandler)
    {
        FOnFindCompetitorSimulation g = new GameObject("Tim nguoi choi").AddComponent<FOnFindCompetitorSimulation>();
        DontDestroyOnLoad(g.gameObject);
        g._findCompetitor(information, competitorFoundEventHandler, connectionErrorEventHandler, ref cancelEventHandler);
    }
}
