/*
 * Runs the aiming tutorial step. On enable it stops the automatic enemy spawner, hides every item
 * spawner, turns on the player's drag guide and shows the guide popup. A listener on the player
 * archer's arrow-hit event decides the outcome: a hit whose collider has a
 * StickmanArcherController among its parents fires onGuideCompleted and switches the guide off,
 * while any other hit shows the popup again. On disable it lets the spawner resume, removes the
 * guide and listener, hides the popup if it is still active and reactivates the item spawners it
 * hid. itemSpawns and automaticSpawn are filled in OnEnable and are read again in OnDisable.
 */
using UnityEngine;
using System.Collections;

public class AimingGuideController : MonoBehaviour
{
    public Popup aimingGuideView;
    public UnityEngine.Events.UnityEvent onGuideCompleted;

    DragConsoleController playerController;

    /// <summary>
    /// Starts as a no-op so RemoveListener has a delegate to pass. enablePlayerGuide replaces it
    /// with the handler it registers, and that same instance is what disablePlayerGuide removes.
    /// </summary>
    UnityEngine.Events.UnityAction<float, ArrowController, UnityEngine.Collision2D> onArrowHitEnemy = (_damage, _arrow, _collision) => { };

    ItemSpawnController[] itemSpawns;
    AutomaticSpawnController automaticSpawn;

    private void Awake()
    {
    }

    // Use this for initialization
    void OnEnable()
    {
        blockAutomaticStickman();
        enablePlayerGuide();

        itemSpawns = FindObjectsOfType<ItemSpawnController>();
        foreach (var item in itemSpawns)
        {
            item.gameObject.SetActive(false);
        }

        aimingGuideView.show();
    }

    void enablePlayerGuide()
    {
        playerController = FindObjectOfType<DragConsoleController>();
        playerController.showGuide = true;

        onArrowHitEnemy = (_damage, _arrow, _collision) =>
        {
            var target = _collision.collider.GetComponentInParent<StickmanArcherController>();
            bool isTargetEnemy = target != null;
            if (isTargetEnemy)
            {
                onGuideCompleted.Invoke();

                disablePlayerGuide();
            }
            else
            {
                aimingGuideView.show();
            }
        };
        playerController.archerCharacter.archer.onArrowHit.AddListener(onArrowHitEnemy);
    }

    void disablePlayerGuide()
    {
        playerController.showGuide = false;

        playerController.archerCharacter.archer.onArrowHit.RemoveListener(onArrowHitEnemy);
    }

    void blockAutomaticStickman()
    {
        automaticSpawn = FindObjectOfType<AutomaticSpawnController>();
        automaticSpawn.setOriginPosition();

        var automaticStickman = automaticSpawn.GetComponentInChildren<AutomaticStickmanController>();
        automaticStickman.archer.archer.idle();
        // The coroutine runs on this controller, so it keeps calling idle over the next frames
        // after the automatic controller component is destroyed on the following line.
        StartCoroutine(idleStickman(automaticStickman.archer.archer));
        Destroy(automaticStickman);

        automaticSpawn.forGuide = true;
    }

    IEnumerator idleStickman(StickmanArcherController archer)
    {
        archer.idle();
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForEndOfFrame();
        archer.idle();
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForEndOfFrame();
        archer.idle();
    }

    void enableAutomaticStickman()
    {
        automaticSpawn.forGuide = false;
    }
    
    void OnDisable()
    {
        enableAutomaticStickman();
        disablePlayerGuide();

        if(aimingGuideView != null && aimingGuideView.gameObject.activeInHierarchy)
            aimingGuideView.hide();

        // These are the spawners found in OnEnable. The null check skips any that were destroyed
        // while the guide ran.
        foreach (var item in itemSpawns)
        {
            if(item != null)
                item.gameObject.SetActive(true);
        }
    }
}
