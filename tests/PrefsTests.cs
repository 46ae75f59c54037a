/*
 * Checks the GamePref storage rules and the UI components that show or change those values: coin
 * text, item counts, the item panel toggle, the sound button and the count-up text. Most tests
 * build objects inactive, set their fields, activate them, then Step so the start logic runs
 * before the asserts. EngineHost.Reset stands for a restart: PlayerPrefs survive it, so new
 * objects read back the stored values.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PrefsTests : EngineTest
{
    [Fact]
    public void CoinsAreStoredEncryptedAndSurviveARestart()
    {
        // Adding 250 to the starting 500 gives 750. The balance must not be stored under a plain
        // "Coin" key, and the text 750 must not appear in the stored string.
        GamePref.addCoin(250);
        Assert.False(PlayerPrefs.HasKey("Coin"));
        Assert.DoesNotContain("750", PlayerPrefs.GetString("temphanddata"));

        // After the reset, a fresh coin label starting at "0" must reach 750 within one Step, read
        // back from storage.
        EngineHost.Reset();
        Text coins = newText("Coin", null, "0");
        coins.gameObject.AddComponent<TextValueCountTo>();
        coins.gameObject.AddComponent<CoinController>();
        EngineHost.Step();
        Assert.Equal("750", coins.text);
    }

    [Fact]
    public void GamePrefRules()
    {
        Assert.Equal(500, GamePref.getCoin());
        // Coins clamp at zero, so 500 minus 800 reads 0.
        GamePref.addCoin(-800);
        Assert.Equal(0, GamePref.getCoin());
        // An integer under the plain "Coin" key is read when present, and later additions build on
        // it: 1234 plus 6 is 1240, and minus 1240 is 0.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Coin", 1234);
        Assert.Equal(1234, GamePref.getCoin());
        GamePref.addCoin(6);
        Assert.Equal(1240, GamePref.getCoin());
        GamePref.addCoin(-1240);
        Assert.Equal(0, GamePref.getCoin());

        // Item counts clamp too: 2 minus 5 is 0, and negative adds to empty counts stay 0, so the
        // sum is 0.
        GamePref.addHealth(2);
        GamePref.addHealth(-5);
        GamePref.addSA(-1);
        GamePref.addShield(-1);
        GamePref.addFreeze(-1);
        Assert.Equal(0, GamePref.getHealth() + GamePref.getSA() + GamePref.getShield() + GamePref.getFreeze());

        // updateScore keeps the highest score: 30 after 50 leaves 50, and 80 replaces it.
        GamePref.updateScore(50);
        GamePref.updateScore(30);
        Assert.Equal(50, GamePref.getScore());
        GamePref.updateScore(80);
        Assert.Equal(80, GamePref.getScore());

        // Left hand is the default when nothing is stored.
        Assert.True(GamePref.isLeftHand());
        GamePref.setLeftHand(false);
        Assert.False(GamePref.isLeftHand());
        GamePref.setLeftHand(true);
        Assert.True(GamePref.isLeftHand());
    }

    [Fact]
    public void ItemCountsShowThePriceUntilOneIsOwned()
    {
        // Built inactive with type "shield", so its first activation sees zero shields, shows
        // PriceLayout and hides Number.
        GameObject shop = newObject("Shield Item", null, false);
        Transform price = newObject("PriceLayout", shop.transform).transform;
        Text number = newText("Number", shop.transform, "");
        shop.AddComponent<ItemNumberCountController>().type = "shield";
        shop.SetActive(true);
        Assert.True(price.gameObject.activeSelf);
        Assert.False(number.gameObject.activeSelf);

        // After one shield is added, the shop item is toggled off and on so it reads the count
        // again. A Step later the price is hidden and both the shop number and the spin view show
        // 1.
        GamePref.addShield(1);
        GameObject spin = newObject("Spin Shield", null, false);
        var view = spin.AddComponent<SpinItemViewController>();
        view.type = "shield";
        view.text = newText("Count", spin.transform);
        spin.SetActive(true);
        shop.SetActive(false);
        shop.SetActive(true);
        EngineHost.Step();
        Assert.False(price.gameObject.activeSelf);
        Assert.True(number.gameObject.activeSelf);
        Assert.Equal("1", number.text);
        Assert.Equal("1", view.text.text);
    }

    [Fact]
    public void EachItemTypeShowsItsOwnCount()
    {
        string[] types = { "health", "superdamage", "shield", "freeze" };
        GamePref.addHealth(1);
        GamePref.addSA(2);
        GamePref.addShield(3);
        GamePref.addFreeze(4);
        for (int i = 0; i < types.Length; i++)
        {
            GameObject shop = newObject(types[i], null, false);
            newObject("PriceLayout", shop.transform);
            Text number = newText("Number", shop.transform);
            // Types are upper case here but lower case in the previous test, so matching must
            // ignore case. The distinct counts 1 to 4 expose any type mapped to the wrong count.
            shop.AddComponent<ItemNumberCountController>().type = types[i].ToUpper();
            var view = shop.AddComponent<SpinItemViewController>();
            view.type = types[i].ToUpper();
            view.text = newText("Count", shop.transform);
            shop.SetActive(true);
            EngineHost.Step();
            Assert.Equal((i + 1).ToString(), number.text);
            Assert.Equal((i + 1).ToString(), view.text.text);
        }
    }

    /// <summary>
    /// Builds a panel with Health and Shield children and a button linked to it, then Steps so both
    /// run their start logic. The stored choice decides the panel's first state.
    /// </summary>
    ItemPanelController buildItemPanel()
    {
        GameObject panel = newObject("Item Panel", null, true, typeof(Animator), typeof(ItemPanelController));
        newObject("Health", panel.transform);
        newObject("Shield", panel.transform);
        GameObject button = newObject("Item Button", null, false);
        button.AddComponent<ItemPanelButton>().panel = panel.GetComponent<ItemPanelController>();
        button.SetActive(true);
        EngineHost.Step();
        return panel.GetComponent<ItemPanelController>();
    }

    [Fact]
    public void ItemPanelButtonSwitchesThePanelAndKeepsTheChoice()
    {
        ItemPanelController panel = buildItemPanel();
        Animator animator = panel.GetComponent<Animator>();
        ItemPanelButton button = Object.FindObjectOfType<ItemPanelButton>();
        Assert.True(animator.GetBool("show"));
        Assert.True(panel.transform.GetChild(1).gameObject.activeSelf);

        button.switchPanel();
        Assert.False(animator.GetBool("show"));
        button.switchPanel();
        Assert.True(animator.GetBool("show"));
        // Leaves the panel hidden before the reset. The rebuilt panel must therefore start hidden
        // with child 0 inactive, and one switch shows it and activates that child.
        button.switchPanel();

        EngineHost.Reset();
        panel = buildItemPanel();
        Assert.False(panel.GetComponent<Animator>().GetBool("show"));
        Assert.False(panel.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(126.4f, panel.transform.position.x);
        Object.FindObjectOfType<ItemPanelButton>().switchPanel();
        Assert.True(panel.GetComponent<Animator>().GetBool("show"));
        Assert.True(panel.transform.GetChild(0).gameObject.activeSelf);
    }

    Image buildSoundButton()
    {
        GameObject go = newObject("Sound", null, false, typeof(Image), typeof(Button));
        var sound = go.AddComponent<SoundButtonController>();
        // Two different resource sprites stand for on and off, so the state can be read from the
        // sprite name.
        sound.soundOn = Resources.Load<Sprite>("item_health");
        sound.soundOff = Resources.Load<Sprite>("item_shield");
        go.SetActive(true);
        return go.GetComponent<Image>();
    }

    [Fact]
    public void SoundButtonFlipsTheSettingSpriteAndVolume()
    {
        // Activation applies the stored setting: with sound on by default, volume 0.5 becomes 1.
        AudioListener.volume = 0.5f;
        Image image = buildSoundButton();
        Assert.Equal("item_health", image.sprite.name);
        Assert.Equal(1f, AudioListener.volume);

        image.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("item_shield", image.sprite.name);
        Assert.Equal(0f, AudioListener.volume);

        // The off choice from the click survives the reset, so activation forces volume 1 down to
        // 0.
        EngineHost.Reset();
        AudioListener.volume = 1f;
        image = buildSoundButton();
        Assert.Equal("item_shield", image.sprite.name);
        Assert.Equal(0f, AudioListener.volume);
        image.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("item_health", image.sprite.name);
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void NumberCountsToTheNewValueWhilePaused()
    {
        Text text = newText("Score", null, "100");
        var counter = text.gameObject.AddComponent<TextValueCountTo>();
        EngineHost.Step();
        // Counting still runs at timeScale 0. After 0.3 of the 0.5 seconds the text lies strictly
        // between 100 and 200, and after 0.6 it has settled on 200.
        Time.timeScale = 0;
        counter.newValueTo(200, 0.5f);
        EngineHost.Run(0.3f);
        int shown = int.Parse(text.text);
        Assert.InRange(shown, 101, 199);
        EngineHost.Run(0.3f);
        Assert.Equal("200", text.text);
    }
}
