/*
 * Achievement asset, creatable from the editor menu, whose description is a localized text lookup
 * and whose reset does nothing.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BuyCoinsAchievement", menuName = "StickmanArcher/Achievement_BuyCoinsAchievement", order = 1)]
public class BuyCoinsArchievement : ArchievementInterface
{
    public override string description()
    {
        return GameLanguage.getText("AchievementBuyCoins");
    }
    public override void resetArchievement()
    {
    }
}
