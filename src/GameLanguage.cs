using System.Collections.Generic;

/// <summary>
/// The game's texts in its one language, English. Read by WeaponPref's static table at type load,
/// so it uses nothing from the engine.
/// </summary>
public static class GameLanguage
{
    static Dictionary<string, string> texts = new Dictionary<string, string>
    {
        { "AchievementBuyCoins", "Buy coins" },
        { "ShopWeaponArcherName", "Archer" },
        { "ShopWeaponAxeName", "Axe" },
        { "ShopWeaponKnifeName", "Knife" },
        { "ShopWeaponTenisName", "Tennis" },
        { "ShopWeaponSpearName", "Spear" },
        { "ShopWeaponGrenadeName", "Grenade" },
        { "ShopWeaponMagicCardName", "Magic Card" },
        { "ShopWeaponBrickName", "Brick" },
        { "ShopWeaponBottleName", "Bottle" },
        { "ShopWeaponShovelName", "Shovel" },
        { "ShopWeaponPropertyPowerTypeNumber", "Number" },
        { "ShopWeaponPropertyPowerTypeDamage", "Damage" },
    };

    /// <summary>
    /// An unknown key gives the key back.
    /// </summary>
    public static string getText(string key)
    {
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
