using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Achievements popup; one shared instance is kept in a static field and made on first show.
/// </summary>
public class ArchievementController : MonoBehaviour
{
    static ArchievementController instance;

    public Transform rowTemplate;
    List<Transform> rows = new List<Transform>();

    public static void showAchievementPopup()
    {
        if (instance == null)
            instance = DailyRewardController.InstantiatePopup<ArchievementController>("Achievement");
        instance.GetComponent<Popup>().show();
    }

    /// <summary>
    /// Rebuilds one row per achievement; Claim shows only for one completed and not claimed.
    /// </summary>
    void OnEnable()
    {
        foreach (Transform row in rows)
            Destroy(row.gameObject);
        rows.Clear();
        foreach (ArchievementInterface archievement in ArchievementList.instance.archievements)
        {
            Transform row = Instantiate(rowTemplate, rowTemplate.parent, false);
            row.gameObject.SetActive(true);
            row.Find("Description").GetComponent<Text>().text = archievement.description();
            Transform claim = row.Find("Claim");
            claim.gameObject.SetActive(archievement.isCompleted() && !archievement.isClaimed());
            claim.GetComponent<Button>().onClick.AddListener(() =>
            {
                archievement.claim();
                AchievementButtonController.UpdateButton();
                claim.gameObject.SetActive(false);
            });
            rows.Add(row);
        }
    }
}
