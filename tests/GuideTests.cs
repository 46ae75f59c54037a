/*
 * Drives the start menu guide and the in-game tutorial through simulated presses, drags and
 * collisions. It checks which hints show and which GuidePref keys get set. It also checks that a
 * replay from the guide button clears the step keys and resets the weapon and hand. Scenes are
 * built by hand, with objects left inactive until their fields are set.
 */
using UnityEngine;
using Xunit;
using Scenes = UnityEngine.SceneManagement.SceneManager;

public class GuideTests : EngineTest
{
    Transform canvas;
    GameObject congratulation, startGuide, hand, guide, itemSpawn, panelItem, aimHint, boomHint, superHint;
    StickmanArcherController player;
    DragConsoleController console;
    AutomaticSpawnController spawn;
    Animator enemyAnimator;
    Collider2D enemyBody, ground;

    /// <summary>
    /// Makes a named object holding one component of type T and returns that component; pass active
    /// false to set its fields before Awake.
    /// </summary>
    static T add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return newObject(name, parent, active, typeof(T)).GetComponent<T>();
    }

    void buildStartMenu()
    {
        canvas = newCanvas();
        // Play sits at (200, 100); the test expects the press at (220, 80) to hit it and the one
        // at (100, 100) to miss.
        var play = newObject("Play", canvas, true, typeof(RectTransform), typeof(RectTransformTouch));
        play.transform.localPosition = new Vector3(200, 100, 0);
        // Made inactive so the guide controllers are wired before they wake; the first run then
        // expects the hand shown and Other Step switched off.
        startGuide = newObject("Start Guide", canvas, false);
        newObject("Other Step", startGuide.transform);
        var playGuide = add<PlayButtonGuideController>("Play Guide", startGuide.transform, false);
        playGuide.playTouchGuideButton = play.GetComponent<RectTransformTouch>();
        hand = newObject("Hand", canvas, false);
        playGuide.playTouchGuideView = hand.transform;
        startGuide.AddComponent<StartMenuGuideController>().playButtonGuide = playGuide;
        startGuide.SetActive(true);
    }

    [Fact]
    public void PlayTouchCompletesTheStartGuideOnceAndTheNextLaunchSkipsIt()
    {
        buildStartMenu();
        EngineHost.Run(0.1f);
        Assert.True(hand.activeSelf);
        Assert.False(startGuide.transform.GetChild(0).gameObject.activeSelf);

        EngineHost.MouseDown(new Vector3(100, 100, 0));
        EngineHost.Run(0.5f);
        Assert.False(GuidePref.StartGuideKey.getValue());

        // Two presses on Play a frame apart complete the guide, and its completion message is
        // printed only once.
        EngineHost.MouseDown(new Vector3(220, 80, 0));
        EngineHost.Step();
        EngineHost.MouseDown(new Vector3(220, 80, 0));
        EngineHost.Run(0.5f);
        Assert.True(GuidePref.StartGuideKey.getValue());
        Assert.False(startGuide.activeSelf);
        Assert.Equal(2, output.ToString().Split("Completed start guide").Length);
        Assert.Empty(EngineHost.errors);

        // Reset keeps the saved prefs, so the rebuilt menu finds the start guide done and shows
        // neither the guide nor the hand.
        EngineHost.Reset();
        buildStartMenu();
        EngineHost.Run(0.5f);
        Assert.False(startGuide.activeSelf);
        Assert.False(hand.activeSelf);
    }

    void buildPlayingScene()
    {
        Scenes.LoadScene("PlayingScene");
        EngineHost.Step();
        canvas = newCanvas();
        // The arrows start at this point, and the bomb shares its x and z.
        var character = add<StickmanArcherCharacter>("Player");
        character.transform.position = new Vector3(-300, -200, 5);
        player = character.archer = add<StickmanArcherController>("Archer", character.transform);
        console = add<DragConsoleController>("Console");
        console.archerCharacter = character;

        spawn = add<AutomaticSpawnController>("Automatic Spawn");
        var enemy = add<AutomaticStickmanController>("Enemy", spawn.transform);
        enemy.archer = enemy.gameObject.AddComponent<StickmanArcherCharacter>();
        enemy.archer.archer = add<StickmanArcherController>("Archer", enemy.transform);
        enemyAnimator = enemy.archer.archer.gameObject.AddComponent<Animator>();
        enemyBody = add<Collider2D>("Body", enemy.archer.archer.transform);
        ground = add<Collider2D>("Ground");
        itemSpawn = newObject("Item Spawn", null, true, typeof(ItemSpawnController));
        add<PlayingSceneController>("Playing Scene");

        var panel = newObject("Item Panel", canvas, true, typeof(ItemPanelController), typeof(Animator));
        panelItem = newObject("Super Damage", panel.transform);
        var panelButton = add<ItemPanelButton>("Item Panel Button", canvas);
        panelButton.panel = panel.GetComponent<ItemPanelController>();
        PlayerPrefs.SetInt("panel", 0);

        // The step controllers start inactive under the inactive guide; GamePlayGuideController is
        // added last and the guide switched on, so every field is set when it wakes.
        guide = newObject("Guide", canvas, false);
        var aim = add<AimingGuideController>("Aim Guide", guide.transform, false);
        aim.aimingGuideView = add<Popup>("Aim Hint", canvas, false);
        aimHint = aim.aimingGuideView.gameObject;
        var boom = add<BoomGuideController>("Boom Guide", guide.transform, false);
        boom.boomPrefab = add<BoomController>("Boom");
        boomHint = newObject("Boom Hint", canvas, false);
        boom.boomGuideView = boomHint.transform;
        var superDamage = add<SuperDamageGuideController>("Super Damage Guide", guide.transform, false);
        superHint = newObject("Super Damage Hint", canvas, false);
        superDamage.superDamageGuideView = superHint.transform;
        congratulation = newObject("Congratulation", canvas, false);

        var controller = guide.AddComponent<GamePlayGuideController>();
        controller.aimGuide = aim;
        controller.boomGuide = boom;
        controller.superDamageGuide = superDamage;
        controller.itemPanelButton = panelButton;
        controller.congratulationView = congratulation.transform;
        guide.SetActive(true);
    }

    /// <summary>
    /// A shot while the super damage hint is open leaves AimItemKey unset; once the hint is closed,
    /// the next shot sets it.
    /// </summary>
    void closeHintAndShoot()
    {
        dragAndRelease();
        Assert.False(GuidePref.AimItemKey.getValue());
        superHint.SetActive(false);
        dragAndRelease();
        Assert.True(GuidePref.AimItemKey.getValue());
    }

    [Fact]
    public void TutorialRunsAimBombAndSuperDamageStepsThenCongratulates()
    {
        buildPlayingScene();
        EngineHost.Run(0.2f);
        // At start the aim hint and the console's guide flag are on, item spawning is off, and no
        // enemy has spawned; the tutorial enemy stands idle.
        Assert.True(aimHint.activeSelf);
        Assert.True(console.showGuide);
        Assert.False(itemSpawn.activeSelf);
        Assert.Null(spawn.GetComponentInChildren<AutomaticStickmanController>());
        Assert.True(enemyAnimator.GetCurrentAnimatorStateInfo(0).IsName("idle"));

        aimHint.SetActive(false);
        // The arrow's velocity is the press minus the release: (100 - 40, 100 - 20) = (60, 80).
        ArrowController arrow = dragAndRelease();
        Assert.Equal(new Vector3(-300, -200, 5), arrow.transform.position);
        Assert.True(arrow.GetComponent<Rigidbody2D>().velocity == new Vector2(60, 80));
        // Hitting the ground brings the aim hint back and leaves AimGuideKey unset; only hitting
        // the enemy body completes the step.
        collide(arrow, ground);
        Assert.True(aimHint.activeSelf);
        Assert.False(GuidePref.AimGuideKey.getValue());
        collide(dragAndRelease(), enemyBody);
        Assert.True(GuidePref.AimGuideKey.getValue());
        Assert.False(console.showGuide);

        EngineHost.Run(1);
        Assert.False(aimHint.activeSelf);
        Assert.True(boomHint.activeSelf);
        // The bomb is the canvas's first child, placed at (-300, 50, 5); its ground collision
        // completes the bomb step and hides its hint.
        var bomb = canvas.GetChild(0).GetComponent<BoomController>();
        Assert.Equal(new Vector3(-300, 50, 5), bomb.transform.position);
        collide(bomb, ground);
        Assert.True(GuidePref.BoomGuideKey.getValue());
        Assert.False(boomHint.activeSelf);

        EngineHost.Run(1.5f);
        Assert.True(superHint.activeSelf);
        Assert.True(panelItem.activeSelf);
        closeHintAndShoot();

        EngineHost.Run(1.5f);
        // Completion shows the congratulation, switches the guide off, clears inGuide and turns
        // item spawning back on.
        Assert.True(congratulation.activeSelf);
        Assert.False(guide.activeSelf);
        Assert.False(GamePlayGuideController.inGuide);
        Assert.True(itemSpawn.activeSelf);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void DoneStepsAreSkippedAndTheGuideButtonReplaysThem()
    {
        // With the start, aim and bomb steps done, only the super damage step runs: no aim hint
        // and no bomb.
        GuidePref.StartGuideKey.setValue(true);
        GuidePref.AimGuideKey.setValue(true);
        GuidePref.BoomGuideKey.setValue(true);
        buildPlayingScene();
        EngineHost.Run(0.2f);
        Assert.False(aimHint.activeSelf);
        Assert.Null(canvas.GetComponentInChildren<BoomController>());
        closeHintAndShoot();
        EngineHost.Run(1.5f);
        Assert.True(congratulation.activeSelf);

        // Once every step is done, a new scene switches the guide off without a congratulation.
        buildPlayingScene();
        EngineHost.Run(2);
        Assert.False(guide.activeSelf);
        Assert.False(congratulation.activeSelf);

        // Weapon 3 and the right hand are set so that the replay's switch to weapon 0 and the left
        // hand shows.
        WeaponPref.weapons[3].setActive();
        GamePref.setLeftHand(false);
        SceneManager.startMenu();
        EngineHost.Step();
        // The guide button loads PlayingScene and clears the three step keys, but keeps the start
        // key.
        add<GuideButton>("Guide Button").startGuide();
        EngineHost.Step();
        Assert.Equal("PlayingScene", Scenes.GetActiveScene().name);
        Assert.False(GuidePref.AimGuideKey.getValue() || GuidePref.BoomGuideKey.getValue() || GuidePref.AimItemKey.getValue());
        Assert.True(GuidePref.StartGuideKey.getValue());
        Assert.Equal(0, WeaponPref.getCurrentActiveWeapon().ID);
        Assert.True(GamePref.isLeftHand());

        WeaponPref.weapons[3].setActive();
        GamePref.setLeftHand(false);
        buildPlayingScene();
        EngineHost.Run(0.2f);
        // The canvas compares equal to null, as a destroyed engine object does, and weapon 0 and
        // the left hand are set again.
        Assert.True(canvas == null);
        Assert.Equal(0, WeaponPref.getCurrentActiveWeapon().ID);
        Assert.True(GamePref.isLeftHand());
        Assert.Empty(EngineHost.errors);
    }
}
