/*
 * Tests the weapon and hat shops. Each test builds, by hand, the child hierarchy each row expects
 * under a shop root with a ScrollRect and a counting coin label, then buys or equips and checks
 * which children are shown. newShop sets the balance and stores the controller and label in fields
 * for the asserts. Each row builder creates its row inactive, fills its references, then activates
 * it. Coin changes are checked in GamePref and, after a Step, in the label, and a failed purchase
 * must leave an iTween on the label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : EngineTest
{
    /// <summary>
    /// Set by newShop and read by the assertions; each test builds one shop.
    /// </summary>
    ShopCoinController shop;
    Text label;

    Transform newShop(int coins)
    {
        // Adds the difference so the balance becomes exactly coins; for example, 30000 from the
        // starting 500 adds 29500.
        GamePref.addCoin(coins - GamePref.getCoin());
        GameObject root = newObject("Shop", null, true, typeof(RectTransform), typeof(ScrollRect), typeof(ShopCoinController));
        GameObject content = newObject("Content", root.transform, true, typeof(RectTransform));
        root.GetComponent<ScrollRect>().content = (RectTransform)content.transform;
        label = newText("Coins", root.transform, coins.ToString());
        label.gameObject.AddComponent<TextValueCountTo>();
        shop = root.GetComponent<ShopCoinController>();
        shop.coinLabel = label;
        return content.transform;
    }

    static Transform child(Transform parent, string name, params Type[] components)
    {
        return newObject(name, parent, true, components).transform;
    }

    /// <summary>
    /// Builds the paths WeaponItemController reads (Name, Locked/Buy/Cost, Enabled marks, Info
    /// values). The row stays inactive until WeaponID is set.
    /// </summary>
    static WeaponItemController newWeaponRow(Transform content, int id)
    {
        Transform row = newObject("Weapon", content, false, typeof(RectTransform)).transform;
        child(row, "Name", typeof(Text));
        Transform locked = child(row, "Locked");
        child(locked, "Image", typeof(Image));
        child(child(locked, "Buy"), "Cost", typeof(Text));
        Transform enabled = child(row, "Enabled");
        child(enabled, "Image", typeof(Image));
        child(enabled, "ActiveMark");
        child(enabled, "ActiveButton");
        Transform info = child(row, "Info");
        child(child(child(info, "Damage"), "Value"), "Image", typeof(Image));
        child(child(info, "Delay"), "Value", typeof(Text));
        child(child(info, "Power"), "Value", typeof(Text));
        var item = row.gameObject.AddComponent<WeaponItemController>();
        item.WeaponID = id;
        row.gameObject.SetActive(true);
        return item;
    }

    static bool shown(Component row, string path)
    {
        return row.transform.Find(path).gameObject.activeSelf;
    }

    [Fact]
    public void WeaponShopBuysAndActivatesWeapons()
    {
        Transform content = newShop(30000);
        // One row for each entry in WeaponPref.weapons, with its index as the id.
        var rows = new WeaponItemController[WeaponPref.weapons.Length];
        for (int i = 0; i < rows.Length; i++) rows[i] = newWeaponRow(content, i);
        EngineHost.Step();

        Assert.Equal("Tennis", rows[3].transform.Find("Name").GetComponent<Text>().text);
        // The cost text ends with three spaces.
        Assert.Equal("6000   ", rows[3].transform.Find("Locked/Buy/Cost").GetComponent<Text>().text);
        Assert.Equal("img_StickmanTenis", rows[3].transform.Find("Locked/Image").GetComponent<Image>().sprite.name);
        Assert.Equal(0.2f, rows[3].transform.Find("Info/Damage/Value/Image").GetComponent<Image>().fillAmount);
        // Weapon 0 starts active and weapon 3 starts locked.
        Assert.True(shown(rows[0], "Enabled/ActiveMark") && !shown(rows[0], "Enabled/ActiveButton"));
        Assert.True(shown(rows[3], "Locked") && !shown(rows[3], "Enabled"));

        // Buying weapon 3 for 6000 leaves 24000, owns and activates it, logs the analytics line
        // and sets changedWeapon. Row 0 falls back to an activate button. The label only catches
        // up after a Step.
        rows[3].buyButtonClicked();
        Assert.Equal(24000, GamePref.getCoin());
        Assert.True(WeaponPref.weapons[3].isTakeOwn() && WeaponPref.weapons[3].isActive());
        Assert.Contains("Analytics event: waeponshop weaponname=Tennis", output.ToString());
        Assert.True(shop.changedWeapon);
        Assert.True(shown(rows[3], "Enabled/ActiveMark") && !shown(rows[3], "Locked"));
        Assert.True(shown(rows[0], "Enabled/ActiveButton") && !shown(rows[0], "Enabled/ActiveMark"));
        EngineHost.Step();
        Assert.Equal("24000", label.text);

        // Activating weapon 0 moves the mark back to it and gives row 3 the activate button again.
        rows[0].activeButtonClicked();
        Assert.True(WeaponPref.weapons[0].isActive());
        Assert.True(shown(rows[0], "Enabled/ActiveMark") && shown(rows[3], "Enabled/ActiveButton"));
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void WeaponWithTooFewCoinsShakesTheLabelForHalfASecond()
    {
        WeaponItemController row = newWeaponRow(newShop(500), 1);
        EngineHost.Step();
        // With time paused, a failed buy changes neither coins nor ownership. The shake must still
        // be there at 0.4 seconds and gone by 0.6, so its timing ignores timeScale.
        Time.timeScale = 0;

        row.buyButtonClicked();
        Assert.Equal(500, GamePref.getCoin());
        Assert.False(WeaponPref.weapons[1].isTakeOwn());
        EngineHost.Run(0.4f);
        Assert.NotNull(label.GetComponent<iTween>());
        EngineHost.Run(0.2f);
        Assert.Null(label.GetComponent<iTween>());
        Assert.Empty(EngineHost.errors);
    }

    /// <summary>
    /// Hat rows get their references set directly. The Countdown text is kept inactive and passed
    /// as countdownPrefab.
    /// </summary>
    static ShopArmorItemController newHatRow(Transform content)
    {
        Transform row = newObject("Hat", content, false, typeof(RectTransform)).transform;
        var item = row.gameObject.AddComponent<ShopArmorItemController>();
        item.title = newText("Title", row);
        item.image = child(row, "Image", typeof(Image)).GetComponent<Image>();
        item.price = newText("Price", row);
        item.infoGroup = child(row, "Info");
        item.expiryTime = newText("Expiry", item.infoGroup);
        item.healthPercentage = newText("Health", item.infoGroup);
        Text countdown = newText("Countdown", row);
        countdown.gameObject.SetActive(false);
        item.countdownPrefab = countdown.gameObject.AddComponent<CountdownController>();
        item.buyButton = child(row, "Buy");
        item.equipButton = child(row, "Equip");
        row.gameObject.SetActive(true);
        return item;
    }

    ShopArmorItemController[] newHatShop(int coins)
    {
        Transform content = newShop(coins);
        // One row per armor. The rows carry no index, so their order must line up with
        // ShopArmorList.armors.
        var rows = new ShopArmorItemController[ShopArmorList.armors.Length];
        for (int i = 0; i < rows.Length; i++) rows[i] = newHatRow(content);
        return rows;
    }

    [Fact]
    public void HatShopBuysEquipsAndCountsDown()
    {
        ShopArmorItemController[] rows = newHatShop(30000);
        EngineHost.Step();
        Assert.Equal("x Cap", rows[2].title.text);
        Assert.Equal("8000   ", rows[2].price.text);
        // Armor 2 lasts 36 hours, so five seconds after buying it the countdown must start with
        // 35:59:5.
        Assert.Equal("36 hours", rows[2].expiryTime.text);
        Assert.Equal("+12%", rows[2].healthPercentage.text);
        Assert.Equal("armor_xcap_image", rows[2].image.sprite.name);
        // Row 0 must show no info group.
        Assert.False(rows[0].infoGroup.gameObject.activeSelf);
        Assert.True(rows[2].buyButton.gameObject.activeSelf);

        // Buying costs 8000 and equips armor 2. Row 2 then shows neither button, while row 0
        // offers equip.
        rows[2].buy();
        Assert.Equal(22000, GamePref.getCoin());
        Assert.Same(ShopArmorList.armors[2], ShopArmorList.getCurrentArmor());
        Assert.True(shop.changedWeapon);
        Assert.False(rows[2].buyButton.gameObject.activeSelf || rows[2].equipButton.gameObject.activeSelf);
        Assert.True(rows[0].equipButton.gameObject.activeSelf);
        EngineHost.Run(5, 1);
        Assert.Equal("22000", label.text);
        Assert.StartsWith("35:59:5", rows[2].GetComponentInChildren<CountdownController>().GetComponent<Text>().text);

        rows[0].equip();
        Assert.Same(ShopArmorList.armors[0], ShopArmorList.getCurrentArmor());
        Assert.True(rows[2].equipButton.gameObject.activeSelf && !rows[0].equipButton.gameObject.activeSelf);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void ExpiredHatFallsBackToPriciestHatInTime()
    {
        // Owns armors 1 and 3 and equips 3, with the stored "witchpref" time set 37 hours back in
        // milliseconds (ticks / 10000).
        ShopArmorList.armors[1].armorpref.buy();
        ShopArmorList.armors[3].armorpref.buy();
        long hoursAgo = DateTime.Now.Ticks / 10000 - 37L * 3600 * 1000;
        PlayerPrefs.SetString("witchpref", hoursAgo.ToString());
        ShopArmorList.setCurrentArmor(3);

        // On load, armor 3 counts as expired and armor 1 is equipped instead, while row 3 offers
        // buy again.
        ShopArmorItemController[] rows = newHatShop(0);
        EngineHost.Step();
        Assert.Same(ShopArmorList.armors[1], ShopArmorList.getCurrentArmor());
        Assert.True(rows[3].buyButton.gameObject.activeSelf);
        Assert.False(rows[1].buyButton.gameObject.activeSelf || rows[1].equipButton.gameObject.activeSelf);

        // With zero coins the rebuy fails: the label shakes and armor 1 stays equipped.
        rows[3].buy();
        Assert.NotNull(label.GetComponent<iTween>());
        Assert.Same(ShopArmorList.armors[1], ShopArmorList.getCurrentArmor());
        Assert.Empty(EngineHost.errors);
    }
}
