/*
 * Runs the bomb tutorial step. On enable it stops the automatic enemy spawner, hides the item
 * spawners, shows the guide view and spawns the bomb prefab under the canvas with the highest
 * sortingOrder. When that bomb explodes, onGuideCompleted fires and the guide view is hidden. On
 * disable the spawner resumes and the hidden item spawners are reactivated.
 */
using UnityEngine;
using System.Linq;

public class BoomGuideController : MonoBehaviour
{
    public BoomController boomPrefab;
    public Transform boomGuideView;

    public UnityEngine.Events.UnityEvent onGuideCompleted;
    ItemSpawnController[] itemSpawns;

    AutomaticSpawnController automaticSpawn;

    // Use this for initialization
    void Start()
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

        boomGuideView.gameObject.SetActive(true);

        var playerController = FindObjectOfType<DragConsoleController>();

        var currentCanvas = FindObjectsOfType<Canvas>().OrderBy(c=>c.sortingOrder).LastOrDefault();
        var canvasTransform = currentCanvas.transform;

        BoomController boom = Instantiate<BoomController>(boomPrefab, canvasTransform, false);
        // As the first sibling, the bomb draws behind the canvas's other children.
        boom.transform.SetAsFirstSibling();

        boom.onExplode.AddListener(() =>
        {
            onGuideCompleted.Invoke();
            boomGuideView.gameObject.SetActive(false);
        });
        // x and z come from the player archer. y is the top edge of the canvas rect (rect.max)
        // converted to world space, so the bomb starts at the top of the canvas directly above the
        // player.
        boom.transform.position = new Vector3(playerController.archerCharacter.transform.position.x, canvasTransform.TransformPoint(canvasTransform.GetComponent<RectTransform>().rect.max).y, playerController.archerCharacter.transform.position.z);
    }

    void blockAutomaticStickman()
    {
        automaticSpawn = FindObjectOfType<AutomaticSpawnController>();
        automaticSpawn.setOriginPosition();

        var automaticStickman = automaticSpawn.GetComponentInChildren<AutomaticStickmanController>();
        Destroy(automaticStickman);
        automaticSpawn.forGuide = true;
    }

    void enableAutomaticStickman()
    {
        automaticSpawn.forGuide = false;
    }

    private void OnDisable()
    {
        enableAutomaticStickman();

        foreach (var item in itemSpawns)
        {
            if (item != null)
                item.gameObject.SetActive(true);
        }
    }
}
