/*
 * Shows or hides the button's HighLight child depending on whether ArchievementList.instance
 * reports an unclaimed achievement, and opens the achievement popup on click.
 */
using UnityEngine;

public class AchievementButtonController : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {

    }
    public void showAchievement()
    {
        ArchievementController.showAchievementPopup();
    }
    void OnEnable()
    {
        UpdateContent();
    }
    public void UpdateContent()
    {
        if (ArchievementList.instance.hasUnClaimedAchievement())
        {
            transform.Find("HighLight").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("HighLight").gameObject.SetActive(false);
        }
    }
    public static void UpdateButton()
    {
        // FindObjectsOfType skips inactive objects, so hidden buttons are not refreshed here; they
        // catch up through OnEnable when shown again.
        AchievementButtonController[] items = FindObjectsOfType<AchievementButtonController>();
        foreach (AchievementButtonController item in items)
        {
            item.UpdateContent();
        }
    }
}
