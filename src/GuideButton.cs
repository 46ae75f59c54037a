/*
 * Restarts the tutorial: it clears the guide flags, activates weapon 0 with left hand on and calls
 * SceneManager.playingScene.
 */
using UnityEngine;

public class GuideButton : MonoBehaviour
{
    public void startGuide()
    {
        GuidePref.resetGuide();
        WeaponPref.weapons[0].setActive();
        GamePref.setLeftHand(true);
        SceneManager.playingScene();
    }
}
