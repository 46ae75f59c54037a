/*
 * Runs the item tutorial step. On enable it stops the automatic enemy spawner, hides the item
 * spawners, shows the guide view and listens to the player's onShootable event. The guide
 * completes on a shootable event that happens after the guide view is no longer active in the
 * hierarchy. On disable it removes that listener, lets the spawner resume and reactivates the
 * hidden item spawners.
 */
using UnityEngine;
using System;
using System.Collections;

public class SuperDamageGuideController : MonoBehaviour
{
    public RectTransformTouch closeTouch;
    public Transform superDamageGuideView;

    public UnityEngine.Events.UnityEvent onGuideCompleted;

    ItemSpawnController[] itemSpawns;

    DragConsoleController playerController;
    AutomaticSpawnController automaticSpawn;

    UnityEngine.Events.UnityAction onStickmanDied = () => { };
    UnityEngine.Events.UnityAction<float, float, Vector3> onArrowShootable = (_speed, _laucherSpace, _direction) => {
    };

    // Use this for initialization
    void Start ()
    {
    }
	
	void OnEnable()
    {
        blockAutomaticStickman();

        itemSpawns = FindObjectsOfType<ItemSpawnController>();
        foreach (var item in itemSpawns)
        {
            item.gameObject.SetActive(false);
        }

        playerController = FindObjectOfType<DragConsoleController>();

        // Speed, launcher space and direction are ignored. Only the view's state matters, so a
        // shot while the view is still showing does not complete the guide.
        onArrowShootable = (_speed, _laucherSpace, _direction) =>
        {
            if(!superDamageGuideView.gameObject.activeInHierarchy)
                onGuideCompleted.Invoke();
        };
        playerController.onShootable.AddListener(onArrowShootable);

        superDamageGuideView.gameObject.SetActive(true);
    }

    IEnumerator workUntil(Func<bool> condition)
    {
        while (!condition())
        {
            yield return new WaitForSeconds(0.1f);
        }
    }

    void enablePlayerGuide()
    {
    }

    void disablePlayerGuide()
    {
    }

    void blockAutomaticStickman()
    {
        automaticSpawn = FindObjectOfType<AutomaticSpawnController>();
        automaticSpawn.setOriginPosition();

        // Destroys only the automatic stickman component and sets forGuide.
        // enableAutomaticStickman later clears forGuide again.
        var automaticStickman = automaticSpawn.GetComponentInChildren<AutomaticStickmanController>();
        Destroy(automaticStickman);
        automaticSpawn.forGuide = true;
    }

    void enableAutomaticStickman()
    {
        automaticSpawn.forGuide = false;
    }

    void OnDisable()
    {
        playerController.onShootable.RemoveListener(onArrowShootable);

        enableAutomaticStickman();

        foreach (var item in itemSpawns)
        {
            if(item != null)
                item.gameObject.SetActive(true);
        }
    }
}
