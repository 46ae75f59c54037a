/*
 * Each time this object is enabled, it checks whether the spin-ready popup should appear.
 */
using UnityEngine;

public class SpinPushNotificationController : MonoBehaviour
{

    void OnEnable()
    {
        SpinNotificationController.show();
    }
}
