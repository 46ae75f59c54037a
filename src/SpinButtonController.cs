/*
 * Shows a spin button's ready mark once the free-spin cooldown has run out; otherwise it shows a
 * countdown cloned from a hidden prefab, and that countdown calls UpdateUI again when it finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpinButtonController : MonoBehaviour {

    public CountdownController countdownPrefab;
    public Transform mark;

    CountdownController cDown;
    // Use this for initialization
    void Awake ()
    {
        countdownPrefab.gameObject.SetActive(false);
    }
	
	void Start ()
    {
        UpdateUI();
	}

    public void UpdateUI()
    {
        // The earlier countdown is destroyed first, so repeated calls leave at most one clone and
        // one listener.
        if(cDown != null)
        {
            Destroy(cDown.gameObject);
        }
        float timeLeft = SpinRewardPref.getSpinTime();
        // time is the cooldown still remaining. For example, with a maximum of 1200 and 1000
        // seconds elapsed, a 200-second countdown is shown.
        float time = SpinRewardPref.MAX_SPIN_TIME - timeLeft;
        if (time <= 0)
        {
            mark.gameObject.SetActive(true);
        }
        else
        {
            cDown = Instantiate(countdownPrefab, countdownPrefab.transform.parent, false);
            cDown.duration = time;
            cDown.onCountFinish.AddListener(()=> {
                UpdateUI();
            });
            cDown.gameObject.SetActive(true);
            mark.gameObject.SetActive(false);
        }
        
    }

}
