/*
 * Holds the game's one shared list of achievements, built when the static instance is first
 * created; hasUnClaimedAchievement scans it for any entry completed but not yet claimed.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's achievements.
/// </summary>
public class ArchievementList
{
    public static ArchievementList instance = new ArchievementList();

    public ArchievementInterface[] archievements;

    public ArchievementList()
    {
        BuyCoinsArchievement buyCoins = ScriptableObject.CreateInstance<BuyCoinsArchievement>();
        // This name is the prefix of the PlayerPrefs keys that ArchievementInterface reads
        // completion and claim state under.
        buyCoins.name = "BuyCoinsAchievement";
        archievements = new ArchievementInterface[] { buyCoins };
    }

    public bool hasUnClaimedAchievement()
    {
        return archievements.Any(a => a.isCompleted() && !a.isClaimed());
    }
}
