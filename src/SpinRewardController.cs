/*
 * Controls the spin scene's three ways to spin: free once the cooldown has elapsed, after a
 * rewarded video, or for coins. It also animates which buttons are visible. Each handler checks
 * that the wheel is idle, starts a spin through SpinController, and refreshes the buttons right
 * away to hide them. It refreshes them again after the returned spin time. updateSpinButtons picks
 * one of three states: while the wheel spins all buttons hide; once the cooldown has elapsed only
 * the free button shows; otherwise the video and coin buttons show, along with a countdown that
 * re-runs the check when it finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpinRewardController : MonoBehaviour
{
    public SpinController spin;
    public CountdownController countdownPrefab;
    public Transform freeSpinButton;
    public Transform videoSpinButton;
    public Transform coinSpinButton;

    CountdownController countdown;
    const int coinNeed = 500;

    public Animator freeSpinButtonAnimator;
    public Animator videoSpinButtonAnimator;
    public Animator coinSpinButtonAnimator;

    void Awake()
    {
        // The prefab stays hidden and serves only as a template. Its duration is set to the full
        // cooldown so that clones can subtract the elapsed time.
        countdownPrefab.gameObject.SetActive(false);
        countdownPrefab.duration = SpinRewardPref.MAX_SPIN_TIME;

        // The public animator fields are overwritten here with the Animator on each button.
        freeSpinButtonAnimator = freeSpinButton.GetComponent<Animator>();
        videoSpinButtonAnimator = videoSpinButton.GetComponent<Animator>();
        coinSpinButtonAnimator = coinSpinButton.GetComponent<Animator>();
    }

    void Start()
    {
        updateSpinButtons();
    }

    public void videoSpin()
    {
        if (spin.engine.isSpinAvailable() == false)
        {
            return;
        }
        // Nothing happens if no video ad is ready. The spin starts only when the ad callback
        // reports processed as true.
        if (GlobalFunction.checkreadyvideoads() == false)
        {
            return;
        }

        GlobalFunction.itemVideoRewardAds(
            () => 
            {

            },
            (processed)=> 
            {
                if (processed)
                {
                    Firebase.Analytics.FirebaseAnalytics.LogEvent("spinrewarded", "spinevent" , "watchvideoads");
                    float spinTime = spin.spin();

                    updateSpinButtons();
                    StartCoroutine(SybeViaFunc.delayCoroutineRealtime(() =>
                   {
                       updateSpinButtons();
                    }, spinTime));
                }
            }
            );
    }

    public void coinSpin()
    {
        if (spin.engine.isSpinAvailable() == false)
        {
            return;
        }
        // At least 500 coins are needed; they are deducted and the coin displays refreshed before
        // the spin starts.
        if(GamePref.getCoin() < coinNeed)
        {
            return;
        }
        Firebase.Analytics.FirebaseAnalytics.LogEvent("spinrewarded", "spinevent", "spend900coins");
        GamePref.addCoin(-coinNeed);
        CoinController.UpdateUIAll(0, 0.6f);
        float spinTime = spin.spin();

        updateSpinButtons();
        StartCoroutine(SybeViaFunc.delayCoroutineRealtime(() =>
        {
            updateSpinButtons();
        }, spinTime));
    }

    public void freeSpin()
    {
        if (spin.engine.isSpinAvailable() == false)
        {
            return;
        }

        Firebase.Analytics.FirebaseAnalytics.LogEvent("spinrewarded", "spinevent", "freespin");
        // The cooldown is reset at the start so the free button does not reappear. It is reset
        // again when the spin ends, so the full cooldown counts from the moment the wheel stops.
        SpinRewardPref.resetSpinTime();
        float spinTime = spin.spin();

        updateSpinButtons();
        StartCoroutine(SybeViaFunc.delayCoroutineRealtime(() =>
        {
            SpinRewardPref.resetSpinTime();
            updateSpinButtons();
        }, spinTime));
    }

    public void newCountdown()
    {
        if (countdown != null)
        {
            Destroy(countdown.gameObject);
        }
        float timeLeft = SpinRewardPref.getSpinTime();
        // No countdown is made once the cooldown has elapsed. Otherwise the clone takes the
        // prefab's place among its siblings and runs for the remainder; for example, 1200 - 300
        // elapsed gives 900.
        if(timeLeft >= countdownPrefab.duration)
        {
            return;
        }
        countdown = Instantiate(countdownPrefab, countdownPrefab.transform.parent, false);
        countdown.transform.SetSiblingIndex(countdownPrefab.transform.GetSiblingIndex());
        countdown.duration -= timeLeft;
        countdown.gameObject.SetActive(true);
    }

    public void updateSpinButtons()
    {
        float timeLeft = SpinRewardPref.getSpinTime();
        if (spin.engine.isSpinAvailable() == false)
        {
            if(timeLeft >= countdownPrefab.duration)
            {
                if (countdown != null)
                {
                    Destroy(countdown.gameObject);
                }
            }
            // The free button is only told to hide when it is already active in the hierarchy.
            if (freeSpinButton.gameObject.activeInHierarchy)
            {
                freeSpinButton.gameObject.SetActive(true);
                freeSpinButtonAnimator.SetBool("show", false);
            }
            videoSpinButtonAnimator.SetBool("show", false);
            coinSpinButtonAnimator.SetBool("show", false);
        }
        else if(timeLeft >= countdownPrefab.duration)
        {
            if (countdown != null)
            {
                Destroy(countdown.gameObject);
            }

            freeSpinButton.gameObject.SetActive(true);
            freeSpinButtonAnimator.SetBool("show", true);
            videoSpinButtonAnimator.SetBool("show", false);
            coinSpinButtonAnimator.SetBool("show", false);
        }
        else
        {
            if(freeSpinButton.gameObject.activeInHierarchy)
            {
                freeSpinButton.gameObject.SetActive(true);
                freeSpinButtonAnimator.SetBool("show", false);
            }
            videoSpinButtonAnimator.SetBool("show", true);
            coinSpinButtonAnimator.SetBool("show", true);

            // timeLeft is below the duration here, so newCountdown creates a clone. It destroys
            // the previous clone first, so only one listener is waiting for the countdown to
            // finish.
            newCountdown();
            countdown.onCountFinish.AddListener(()=> {
                
                updateSpinButtons();
            });
        }
    }
}
