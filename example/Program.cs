// The start: does the Unity host's part for the start menu. It builds the objects the scene would hold, opens the
// daily reward, lets the scripts run, presses Collect and prints what the screen shows. PlayerPrefs stay between runs.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static void Main()
    {
        EngineHost.Reset();
        Transform canvas = new GameObject("Canvas", typeof(Canvas)).transform;

        GameObject coinLabel = newText("Coin", canvas, "0");
        // CoinController.updateUI finds TextValueCountTo with GetComponent on its own object, so
        // both components must sit beside the Text.
        coinLabel.AddComponent<TextValueCountTo>();
        coinLabel.AddComponent<CoinController>();

        GameObject giftButton = newButton("Online Gift Button", canvas, out CountdownController giftCountdown, out Transform giftMark);
        var gift = giftButton.AddComponent<OnlineGiftButtonController>();
        gift.countdownPrefab = giftCountdown;
        gift.mark = giftMark;

        GameObject spinButton = newButton("Spin Button", canvas, out CountdownController spinCountdown, out Transform spinMark);
        var spin = spinButton.AddComponent<SpinButtonController>();
        spin.countdownPrefab = spinCountdown;
        spin.mark = spinMark;

        GameObject healthItem = new GameObject("Health Item");
        // Kept inactive while it is built, like the buttons, so its controller starts only after
        // type is set.
        healthItem.SetActive(false);
        healthItem.transform.SetParent(canvas, false);
        new GameObject("PriceLayout").transform.SetParent(healthItem.transform, false);
        // Number starts at 0; the printout at the end treats an inactive Number as the price being
        // shown in its place.
        newText("Number", healthItem.transform, "0");
        healthItem.AddComponent<ItemNumberCountController>().type = "health";

        // Activating only after every field is set means the controllers wake with
        // countdownPrefab, mark and type already in place.
        giftButton.SetActive(true);
        spinButton.SetActive(true);
        healthItem.SetActive(true);

        DailyRewardController.checkDailyReward();
        EngineHost.Run(3);
        // If there is no daily reward controller in the scene, the popup did not open, and the
        // printout reads that as the reward already taken today.
        DailyRewardController dailyReward = UnityEngine.Object.FindObjectOfType<DailyRewardController>();
        if (dailyReward != null)
        {
            // The day is printed counted from 1, so an ID of 0 prints day 1.
            Console.WriteLine("Daily reward open, day " + (DailyRewardPref.getDayID() + 1) + ": pressing Collect");
            dailyReward.CollectButton();
        }
        else Console.WriteLine("Daily reward: already taken today");
        // More frames after Collect let changes that land on later frames, such as the coin
        // count-up, reach the labels before they are read.
        EngineHost.Run(3);

        Console.WriteLine("Coins: " + coinLabel.GetComponent<Text>().text);
        Transform number = healthItem.transform.Find("Number");
        Console.WriteLine("Health items: " + (number.gameObject.activeSelf ? number.GetComponent<Text>().text : "none, the price is shown"));
        Console.WriteLine("Online gift in: " + shown(giftButton));
        Console.WriteLine("Free spin in: " + shown(spinButton));
    }

    static GameObject newText(string name, Transform parent, string text)
    {
        var go = new GameObject(name, typeof(Text));
        go.transform.SetParent(parent, false);
        go.GetComponent<Text>().text = text;
        return go;
    }

    // A start-menu button, inactive until its controller's fields are set, with its countdown and mark.
    static GameObject newButton(string name, Transform parent, out CountdownController countdown, out Transform mark)
    {
        var button = new GameObject(name);
        button.SetActive(false);
        button.transform.SetParent(parent, false);
        // The countdown's Text starts empty, and CountdownController.Update writes the remaining
        // time into it each frame.
        countdown = newText("Countdown", button.transform, "").AddComponent<CountdownController>();
        mark = new GameObject("Mark").transform;
        mark.SetParent(button.transform, false);
        return button;
    }

    /// <summary>
    /// Returns the first active Text under the button, the button itself included, which here is
    /// its countdown. If the countdown is inactive, no Text is found and "ready" is printed.
    /// </summary>
    static string shown(GameObject button)
    {
        foreach (Text t in button.GetComponentsInChildren<Text>())
            return t.text;
        return "ready";
    }
}
