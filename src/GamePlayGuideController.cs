/*
 * Sequences the tutorial. After a short startup wait it runs the aim, bomb and item guides in that
 * order, skipping any whose GuidePref flag is already set. It waits on each guide by polling a
 * local flag every 0.1 s, and the guide's completion callback sets that flag. Each start method
 * rewires its guide's onGuideCompleted to store the flag and call back, then activates that guide
 * alone among its siblings. If any guide ran, the congratulation view appears, and this object
 * then deactivates, which clears the static inGuide.
 */
using System;
using System.Collections;
using UnityEngine;

public class GamePlayGuideController : MonoBehaviour
{
    public AimingGuideController aimGuide;
    public BoomGuideController boomGuide;
    public SuperDamageGuideController superDamageGuide;
    public ItemPanelButton itemPanelButton;

    public Transform congratulationView;

    public static bool inGuide = false;

    // Use this for initialization
    void Start ()
    {
        StartCoroutine(startGuide());
    }

    IEnumerator startGuide()
    {
        // inGuide stays false during the startup wait and becomes true once the guide checks
        // begin.
        inGuide = false;

        //wait for some frames to deactivate canvas.enable
        yield return new WaitForSeconds(0.01f);
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(0.01f);
        yield return new WaitForEndOfFrame();

        bool guideShown = false;
        inGuide = true;

        if (!GuidePref.AimGuideKey.getValue())
        {
            bool isAimed = false;

            // The aim guide needs weapon 0 in PlayingScene. Otherwise it activates weapon 0, sets
            // left hand on and calls SceneManager.playingScene before continuing.
            if (WeaponPref.getCurrentActiveWeapon().ID != 0 || !gameObject.scene.name.Equals("PlayingScene", StringComparison.OrdinalIgnoreCase))
            {
                WeaponPref.weapons[0].setActive();
                GamePref.setLeftHand(true);
                SceneManager.playingScene();
                yield return new WaitForEndOfFrame();
                yield return null;
            }

            guideShown = true;
            isAimed = false;
            startAimingGuide(() => { isAimed = true; });

            while (!isAimed)
            {
                yield return new WaitForSeconds(0.1f);
            }

            yield return new WaitForSeconds(0.5f);
        }

        if(!GuidePref.BoomGuideKey.getValue())
        {
            guideShown = true;
            bool isBoomed = false;
            startBoomGuide(() => { isBoomed = true; });

            while (!isBoomed)
            {
                yield return new WaitForSeconds(0.1f);
            }

            // Waits 1 s if the player is still alive after the bomb, 3 s otherwise.
            yield return new WaitForSeconds(PlayingSceneController.instance.playerAlive?1.0f: 3.0f);
        }

        if (!GuidePref.AimItemKey.getValue())
        {
            guideShown = true;
            bool done = false;
            itemPanelButton.showPanel();
            startSuperDamageGuide(() => { done = true; });

            while (!done)
            {
                yield return new WaitForSeconds(0.1f);
            }

            yield return new WaitForSeconds(0.0f);
        }

        if (guideShown)
        {
            yield return new WaitForSeconds(0.8f);

            congratulationView.gameObject.SetActive(true);
            Debug.Log("Done guide");
        }

        gameObject.SetActive(false);
    }
    
    void OnEnable()
    {
        inGuide = true;
    }

    private void OnDisable()
    {
        inGuide = false;
    }

    void startAimingGuide(System.Action _callback)
    {
        // Clearing first drops handlers from an earlier run, so completion sets the flag and calls
        // back only through this callback.
        aimGuide.onGuideCompleted.RemoveAllListeners();
        aimGuide.onGuideCompleted.AddListener(() =>
        {
            GuidePref.AimGuideKey.setValue(true);
            _callback();
        });
        SingleActive(aimGuide.transform);
    }

    void startBoomGuide(System.Action _callback)
    {
        boomGuide.onGuideCompleted.RemoveAllListeners();
        boomGuide.onGuideCompleted.AddListener(() =>
        {
            GuidePref.BoomGuideKey.setValue(true);
            _callback();
        });
        SingleActive(boomGuide.transform);
    }

    void startSuperDamageGuide(System.Action _callback)
    {
        superDamageGuide.onGuideCompleted.RemoveAllListeners();
        superDamageGuide.onGuideCompleted.AddListener(() =>
        {
            GuidePref.AimItemKey.setValue(true);
            _callback();
        });
        SingleActive(superDamageGuide.transform);
    }

    /// <summary>
    /// Deactivates every sibling of v under its parent, then activates v. v must have a parent.
    /// </summary>
    void SingleActive(Transform v)
    {
        foreach (Transform t in v.parent)
        {
            if(t != v)
            {
                t.gameObject.SetActive(false);
            }
        }

        v.gameObject.SetActive(true);
    }
}
