/*
 * Runs a wheel spin through the SpinEngine on the same GameObject and grants the prize for the
 * chosen slot once the spin time has passed in real time. spin picks a weighted slot, has the
 * engine animate to it and returns the spin duration, so callers can schedule their own updates
 * for when the wheel stops. After a reward is applied, the coin displays and spin item counters in
 * the scene are refreshed half a second later.
 */
using UnityEngine;

public class SpinController : MonoBehaviour {

    [System.NonSerialized]
    public SpinEngine engine;
    // Use this for initialization
    void Awake ()
    {
        // engine must sit on this GameObject; other controllers reach the wheel state through this
        // field.
        engine = GetComponent<SpinEngine>();
    }
	
	void Start ()
    {
		
	}

    public float spin()
    {
        if (engine.isSpinAvailable() == false)
        {
            // A return of 0 tells callers that a spin is already running and nothing new was
            // started.
            return 0;
        }
        int index = engine.getRandomIndex();
        float spinTime = engine.spinIndex(index);

        // The reward is deferred by the returned spin time, so it lands when the wheel animation
        // ends.
        StartCoroutine(SybeViaFunc.delayCoroutineRealtime(() =>
        {
            applyReward(index);
        }, spinTime));

        return spinTime;
    }

    void applyReward(int index)
    {
        // Each case passes counts in the parameter order health, super damage, shield, freeze,
        // coin; for example, slot 9 gives two of each item and no coins. Any index outside 0 to 9
        // grants nothing.
        switch(index)
        {
            case 0: //0.cash250
                applyReward(0, 0, 0, 0, 250);
                break;
            case 1: //1.airstrike
                applyReward(1, 0, 0, 0, 0);
                break;
            case 2: //2.cash 450
                applyReward(0, 0, 0, 0, 450);
                break;
            case 3: //3.explosion
                applyReward(0, 5, 0, 0, 0);
                break;
            case 4: //4.cash 750
                applyReward(0, 0, 0, 0, 750);
                break;
            case 5: //5.laser
                applyReward(0, 0, 0, 6, 0);
                break;
            case 6: //6.cash 1200
                applyReward(0, 0, 0, 0, 1200);
                break;
            case 7: //7.shield
                applyReward(0, 0, 9, 0, 0);
                break;
            case 8: //8.cash 2100
                applyReward(0, 0, 0, 0, 2100);
                break;
            case 9: //9. combo item
                applyReward(2, 2, 2, 2, 0);
                break;
        }
    }

    void applyReward(int healthItem, int superDamageItem, int shieldItem, int freezeItem, int coinItem)
    {
        // Only positive counts are added, so the zero entries in a case leave that stored value
        // untouched.
        if (healthItem > 0)
        {
            GamePref.addHealth(healthItem);
        }
        if (superDamageItem > 0)
        {
            GamePref.addSA(superDamageItem);
        }
        if (shieldItem > 0)
        {
            GamePref.addShield(shieldItem);
        }
        if (freezeItem > 0)
        {
            GamePref.addFreeze(freezeItem);
        }
        if (coinItem > 0)
        {
            GamePref.addCoin(coinItem);
        }

        // The refresh runs half a second later in real time, after the stored values have changed;
        // it looks up every matching component in the scene at that moment.
        StartCoroutine(SybeViaFunc.delayCoroutineRealtime(()=> {
            foreach(CoinController coinController in FindObjectsOfType<CoinController>())
            {
                coinController.updateUI(0, 0.6f);
            }
            foreach(SpinItemViewController spinItemController in FindObjectsOfType<SpinItemViewController>())
            {
                spinItemController.UpdateView();
            }
        }, 0.5f));
    }
}
