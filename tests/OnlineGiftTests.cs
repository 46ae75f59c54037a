/*
 * Runs the online gift button and popup over simulated time. It covers the button's countdown and
 * ready mark, and the popup's ticks, faded items and collect button. Payment goes through the coin
 * text, and the last test ends after seven collections.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineGiftTests : EngineTest
{
    Transform canvas;
    Text coins;
    GameObject button;
    Transform mark;

    void buildStartMenu()
    {
        // The gift time is reset before the button is made, so every build's countdown starts
        // fresh.
        OnlineGiftPref.resetOnlineGiftTime();
        canvas = newCanvas();
        coins = newText("Coin", canvas, "0");
        coins.gameObject.AddComponent<TextValueCountTo>();
        coins.gameObject.AddComponent<CoinController>();
        // The button is made inactive so its countdown and mark fields are set before it wakes.
        button = newObject("Online Gift Button", canvas, false);
        var countdown = newText("Countdown", button.transform).gameObject.AddComponent<CountdownController>();
        mark = newObject("Mark", button.transform).transform;
        var gift = button.AddComponent<OnlineGiftButtonController>();
        gift.countdownPrefab = countdown;
        gift.mark = mark;
        button.SetActive(true);
    }

    [Fact]
    public void ButtonCountsDownAndPopupPaysTheReadyGiftOnce()
    {
        buildStartMenu();
        EngineHost.Run(300, 1);
        // After 300 seconds the countdown reads 05:00 and the mark stays hidden. After 310 more
        // the first gift is ready: the mark shows and the countdown is gone.
        Assert.Equal("05:00", button.GetComponentInChildren<Text>().text);
        Assert.False(mark.gameObject.activeSelf);
        EngineHost.Run(310, 1);
        Assert.True(mark.gameObject.activeSelf);
        Assert.Null(button.GetComponentInChildren<CountdownController>());

        OnlineGiftController.show();
        var popup = canvas.GetComponentInChildren<OnlineGiftController>();
        Assert.Equal(canvas, popup.transform.parent);
        Assert.True(popup.items[0].tick.gameObject.activeSelf);
        Assert.True(popup.collectButton.gameObject.activeSelf);
        Assert.Equal("10:00", popup.items[1].time.text);
        Assert.Equal(0.5f, popup.items[1].canvasGroup.alpha);

        // After two presses the popup has paid 600 coins. Item 0 stays ticked but faded, item 1 is
        // brightened, and the collect button is hidden. The button's countdown reads 09:58 two
        // seconds later.
        popup.CollectButton();
        popup.CollectButton();
        EngineHost.Run(2, 1);
        Assert.Equal("600", coins.text);
        Assert.Equal(0.5f, popup.items[0].canvasGroup.alpha);
        Assert.True(popup.items[0].tick.gameObject.activeSelf);
        Assert.False(popup.items[1].tick.gameObject.activeSelf);
        Assert.Equal(1f, popup.items[1].canvasGroup.alpha);
        Assert.False(popup.collectButton.gameObject.activeSelf);
        Assert.False(mark.gameObject.activeSelf);
        Assert.Equal("09:58", button.GetComponentInChildren<Text>().text);

        EngineHost.Run(610, 1);
        Assert.True(popup.items[1].tick.gameObject.activeSelf);
        Assert.True(popup.collectButton.gameObject.activeSelf);
        Assert.True(mark.gameObject.activeSelf);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void AfterTheLastGiftNothingIsOffered()
    {
        buildStartMenu();
        OnlineGiftController.show();
        var popup = canvas.GetComponentInChildren<OnlineGiftController>();
        for (int i = 0; i < 7; i++)
        {
            // Each pass waits 610 seconds and then collects; a last wait checks that nothing more
            // is offered.
            EngineHost.Run(610, 10);
            popup.CollectButton();
        }
        EngineHost.Run(610, 10);

        Assert.Equal(1300, GamePref.getCoin());
        Assert.Equal(2, GamePref.getFreeze());
        Assert.Equal(2, GamePref.getShield());
        Assert.Equal(2, GamePref.getHealth());
        foreach (OnlineGiftItemController item in popup.items)
            Assert.True(item.tick.gameObject.activeSelf);
        Assert.False(popup.collectButton.gameObject.activeSelf);
        Assert.False(mark.gameObject.activeSelf);
        Assert.Null(button.GetComponentInChildren<CountdownController>());
        Assert.Empty(EngineHost.errors);
    }
}
