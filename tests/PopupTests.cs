/*
 * Tests popups and coin-shop prices through the engine host. Each test builds a small object tree
 * by hand, activates it, and advances simulated time with EngineHost.Step or Run. It then reads
 * the visible Text, Image and Animator state or the GamePref values. The helpers coinShop, packs,
 * card and held build those trees or read them back, so assertions compare plain strings and
 * numbers. The coin assertions assume each test starts with a balance of 500.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class PopupTests : EngineTest
{
    /// <summary>
    /// Builds the shop under a new canvas with its root inactive. This way the eight Pack rows,
    /// each with Preview/NumberOfCoin and Preview/Cost texts, and the items field all exist before
    /// ShopCoinPriceUpdate first runs on SetActive(true). Returns the Items parent that packs reads
    /// back.
    /// </summary>
    static Transform coinShop()
    {
        GameObject shop = newObject("Shop", newCanvas(), false);
        Transform items = newObject("Items", shop.transform).transform;
        for (int i = 0; i < 8; i++)
        {
            Transform preview = newObject("Preview", newObject("Pack" + i, items).transform).transform;
            newText("NumberOfCoin", preview);
            newText("Cost", preview);
        }
        shop.AddComponent<ShopCoinPriceUpdate>().items = items;
        shop.SetActive(true);
        return items;
    }

    static string[] packs(Transform items)
    {
        // Reads the packs in child order 0 to 7 and joins each coin count and cost with a space,
        // so "7000" and "0.99 $" become "7000 0.99 $".
        return Enumerable.Range(0, 8).Select(i => items.GetChild(i).Find("Preview/NumberOfCoin").GetComponent<Text>().text
            + " " + items.GetChild(i).Find("Preview/Cost").GetComponent<Text>().text).ToArray();
    }

    [Fact]
    public void CoinShopShowsBuiltInPacksDoubledUntilBoughtThenServerPrices()
    {
        // The price cache is static: start from the game's first read, whatever ran before.
        typeof(ShopCoinPref).GetField("info", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // Sets the bought flag for pack 1 before the shop exists, so the first frame is read with
        // the flag already in place.
        PlayerPrefs.SetInt("coin pack bought 1", 1);
        Transform items = coinShop();
        EngineHost.Step();
        Assert.Equal(new[] { "7000 0.99 $", "11000 2.99 $", "38000 4.99 $", "56000 6.99 $", "80000 9.99 $",
            "180000 19.99 $", "300000 29.99 $", "420000 39.99 $" }, packs(items));
        // A tenth of a second of simulated time lets the server read finish, after which the same
        // labels must show the server amounts.
        EngineHost.Run(0.1f);
        string[] server = { "8000 0.99 $", "12000 2.99 $", "40000 4.99 $", "60000 6.99 $", "90000 9.99 $",
            "200000 19.99 $", "320000 29.99 $", "460000 39.99 $" };
        Assert.Equal(server, packs(items));
        // A second shop must show the server prices on its very first Step, so the fetched prices
        // are kept in the static cache rather than fetched again.
        Transform again = coinShop();
        EngineHost.Step();
        Assert.Equal(server, packs(again));
        Assert.Empty(EngineHost.errors);
    }

    static string card(Transform t)
    {
        // Joins name, sprite name, damage fill, delay text and power text with '|'. The fill is a
        // float formatted by string.Join, so 0.6 reads "0.6".
        return string.Join("|", t.Find("Name").GetComponent<Text>().text,
            t.Find("Image").GetComponent<Image>().sprite.name,
            t.Find("Info/Damage/Value/Image").GetComponent<Image>().fillAmount,
            t.Find("Info/Delay/Value").GetComponent<Text>().text,
            t.Find("Info/Power/Value").GetComponent<Text>().text);
    }

    [Fact]
    public void SalePopupOpensOnceAfterItsDelayWithWeaponCards()
    {
        newCanvas();
        // Created inactive so the delay can be set to 3 before the component first activates.
        GameObject shower = newObject("Shower", null, false, typeof(SalePopupShowDelay));
        shower.GetComponent<SalePopupShowDelay>().delay = 3;
        shower.SetActive(true);
        // Five seconds at timeScale 0 must not advance the delay. Then 2.9 seconds at normal speed
        // stop just short of 3, and 0.2 more pass it.
        Time.timeScale = 0;
        EngineHost.Run(5);
        Time.timeScale = 1;
        EngineHost.Run(2.9f);
        Assert.Null(Object.FindObjectOfType<SalePopupController>());
        EngineHost.Run(0.2f);
        Popup popup = Object.FindObjectOfType<SalePopupController>().GetComponent<Popup>();
        Assert.Equal("Grenade|img_StickmanGrenade|1|0.5s|x3 <color=#73d0de>Number</color>", card(popup.transform.Find("Card1")));
        Assert.Equal("Brick|img_StickmanBrick|0.6|0.3s|x2 <color=#73d0de>Damage</color>", card(popup.transform.Find("Card2")));

        // A fresh shower activated soon after hiding must not reopen the popup, because the stored
        // sale popup time is recent.
        popup.hide();
        newObject("Shower", null, false, typeof(SalePopupShowDelay)).SetActive(true);
        EngineHost.Run(1);
        Assert.False(popup.gameObject.activeSelf);
        // Backdating the stored time by six minutes, in ticks, lets the next shower reopen the
        // same popup instance. The Single check proves that no second one is created.
        PlayerPrefs.SetString("sale popup time", DateTime.Now.AddMinutes(-6).Ticks.ToString());
        newObject("Shower", null, false, typeof(SalePopupShowDelay)).SetActive(true);
        EngineHost.Run(1);
        Assert.True(popup.gameObject.activeSelf);
        Assert.Single(Object.FindObjectsOfType<SalePopupController>());
    }

    [Fact]
    public void FifthAskOpensRateMeAndRatingPaysOnceAndStopsAsking()
    {
        newCanvas();
        // The first four asks show nothing; only the fifth opens the dialog.
        for (int i = 0; i < 4; i++) RateMeController.showRateMe();
        Assert.Null(Object.FindObjectOfType<RateMeController>());
        RateMeController.showRateMe();
        // Rating opens the store URL and adds 500 to the starting 500, giving 1000. Afterwards
        // even ten more asks open nothing.
        Object.FindObjectOfType<RateMeController>().rate();
        Assert.Contains("OpenURL: market://details?id=" + Application.identifier, output.ToString());
        Assert.Equal(1000, GamePref.getCoin());
        for (int i = 0; i < 10; i++) RateMeController.showRateMe();
        Assert.Null(Object.FindObjectOfType<RateMeController>());
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void RateMeLaterAsksAgainAndNeverStopsWithoutPaying()
    {
        newCanvas();
        for (int i = 0; i < 5; i++) RateMeController.showRateMe();
        // later closes the dialog without stopping the asks, so five more open it again. never
        // stops all further asks, but opens no URL and pays nothing, leaving 500 coins.
        Object.FindObjectOfType<RateMeController>().later();
        for (int i = 0; i < 5; i++) RateMeController.showRateMe();
        Object.FindObjectOfType<RateMeController>().never();
        for (int i = 0; i < 10; i++) RateMeController.showRateMe();
        Assert.Null(Object.FindObjectOfType<RateMeController>());
        Assert.Equal(500, GamePref.getCoin());
        Assert.DoesNotContain("OpenURL", output.ToString());
    }

    /// <summary>
    /// Maps an item slot to the GamePref count for its icon sprite. Any sprite other than the three
    /// named ones counts as freeze.
    /// </summary>
    static int held(Transform item)
    {
        switch (item.Find("Icon").GetComponent<Image>().sprite.name)
        {
            case "item_health": return GamePref.getHealth();
            case "item_superdamage": return GamePref.getSA();
            case "item_shield": return GamePref.getShield();
            default: return GamePref.getFreeze();
        }
    }

    [Fact]
    public void RewardedVideoStopsTimeThenCollectGrantsItemsAndCoinsOnce()
    {
        newCanvas();
        // potentialVideoReward pauses time at once, and timeScale is back to 1 by the next Step,
        // when the reward view exists.
        VideoRewardController.potentialVideoReward();
        Assert.Equal(0, Time.timeScale);
        EngineHost.Step();
        Assert.Equal(1, Time.timeScale);
        VideoRewardController view = Object.FindObjectOfType<VideoRewardController>();
        Transform item1 = view.transform.Find("Item1"), item2 = view.transform.Find("Item2");
        int n1 = int.Parse(item1.Find("Number").GetComponent<Text>().text);
        int n2 = int.Parse(item2.Find("Number").GetComponent<Text>().text);
        int coins = int.Parse(view.transform.Find("Coin/Value").GetComponent<Text>().text);
        Assert.True(n1 > 0 && n2 > 0 && coins > 0);
        // The second collect must grant nothing. Each item count equals its shown number once,
        // coins equal 500 plus the shown value once, and the view is hidden.
        view.collectButton();
        view.collectButton();
        Assert.Equal(new[] { n1, n2, 500 + coins }, new[] { held(item1), held(item2), GamePref.getCoin() });
        Assert.False(view.gameObject.activeSelf);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void NoRewardWhenVideoIsNotReadyOrNotWatched()
    {
        newCanvas();
        // Neither an unready video nor an unwatched one may leave a reward view behind. In the
        // unwatched case time still pauses first and is back to 1 within a second.
        AdNetwork.rewardedVideoReady = false;
        VideoRewardController.potentialVideoReward();
        EngineHost.Step();
        AdNetwork.rewardedVideoReady = true;
        AdNetwork.rewardedVideoWatched = false;
        VideoRewardController.potentialVideoReward();
        Assert.Equal(0, Time.timeScale);
        EngineHost.Run(1);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Object.FindObjectOfType<VideoRewardController>());
    }
}
