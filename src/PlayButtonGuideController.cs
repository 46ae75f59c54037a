/*
 * Shows the touch guide on enable and completes it on the first touch-down of
 * playTouchGuideButton. The handler fires onGuideCompleted and then unregisters itself. Disabling
 * removes it as well, so an unfinished guide stops listening.
 */
using UnityEngine;

public class PlayButtonGuideController : MonoBehaviour
{
    public RectTransformTouch playTouchGuideButton;
    public Transform playTouchGuideView;

    public UnityEngine.Events.UnityEvent onGuideCompleted;

    /// <summary>
    /// Holds the exact delegate that was added, so RemoveListener can match it.
    /// </summary>
    UnityEngine.Events.UnityAction onTouchDown = () => { };

    ItemSpawnController[] itemSpawns;

    // Use this for initialization
    void Start ()
    {
    }

    void OnEnable()
    {
        onTouchDown = () =>
        {
            onGuideCompleted.Invoke();
            playTouchGuideButton.onTouchDown.RemoveListener(onTouchDown);
        };
        playTouchGuideButton.onTouchDown.AddListener(onTouchDown);

        playTouchGuideView.gameObject.SetActive(true);
    }

    private void OnDisable()
    {
        playTouchGuideButton.onTouchDown.RemoveListener(onTouchDown);
    }
}
