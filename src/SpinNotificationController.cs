/*
 * Shows a popup once the free-spin cooldown has run out, keeping one static instance that it
 * reuses. The popup sends the player to the spin scene when its button is pressed.
 * SpinRewardPref.readyToRewardProcessed stops the popup from showing again until the cooldown is
 * reset.
 */
using UnityEngine;

public class SpinNotificationController : MonoBehaviour
{
    public Popup popup;
    static SpinNotificationController instance;

    bool clickProcessed = false;

    // Use this for initialization
    void Start()
    {

    }

    public static void show()
    {
        if (SpinRewardPref.readyToRewardProcessed)
        {
            return;
        }

        float timeLeft = SpinRewardPref.getSpinTime();
        float time = SpinRewardPref.MAX_SPIN_TIME - timeLeft;
        if (time <= 0)
        {
            if (instance != null)
            {
                instance.popup.show();
            }
            else
            {
                // The popup object is created only the first time; later calls show the same
                // instance again.
                instance = DailyRewardController.InstantiatePopup<SpinNotificationController>("Spin Notification");
            }

            SpinRewardPref.readyToRewardProcessed = true;
        }
    }

    public void ButtonClicked()
    {
        // Ignores any click after the first, so the spin scene is not requested twice; this
        // instance never clears the flag.
        if (clickProcessed)
        {
            return;
        }

        clickProcessed = true;
        SceneManager.spin();
    }

    public void close()
    {
        SpinRewardPref.readyToRewardProcessed = true;
        popup.hide();
    }
}
