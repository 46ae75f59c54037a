/*
 * Hides ads while this scene controller exists, shows them again when it is destroyed, and returns
 * to the menu on back.
 */
using UnityEngine;

public class SpinRewardSceneController : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
        GlobalFunction.showAds(false);
    }

    public void backButton()
    {
        SceneManager.startMenu();
    }

    void OnDestroy()
    {
        GlobalFunction.showAds(true);
    }
}
