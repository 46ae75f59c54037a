/*
 * Exercises stickman armour copying and the flying-stickman passenger hand-off against the test
 * engine host. newCharacter and stickImage build a small stickman hierarchy whose images carry
 * named textures. UpdateStickmanArmor is run first from a tinted enemy and then from each shop
 * armour prefab, and the test checks colours, hat placement and health. newFlight builds a flyer,
 * a passenger and a player linked to a drag console. Each flight test must call newFlight, then
 * applyFlight, before hitFlyer or stopFlight.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StickmanTests : EngineTest
{
    static Transform child(Transform parent, string name, params System.Type[] components)
    {
        return newObject(name, parent, true, components).transform;
    }

    /// <summary>
    /// Names the 1x1 texture, not the sprite, so the parts differ only by texture name: stick,
    /// stickround or bow.
    /// </summary>
    static Image stickImage(Transform parent, string name, string texture)
    {
        Image image = child(parent, name, typeof(Image)).GetComponent<Image>();
        image.sprite = Sprite.Create(new Texture2D(1, 1) { name = texture }, new Rect(0, 0, 1, 1), Vector2.zero);
        return image;
    }

    /// <summary>
    /// Builds root/Body/Arm holding the Line, Joint and Bow images, plus Body/Head, Body/Leg and a
    /// separate Health child with the given maximum; Body is created inline and then looked up
    /// again by name.
    /// </summary>
    static StickmanArcherCharacter newCharacter(string name, float health)
    {
        Transform root = child(null, name, typeof(StickmanArcherCharacter));
        Transform arm = child(child(root, "Body"), "Arm");
        child(root.Find("Body"), "Head");
        stickImage(arm, "Line", "stick");
        stickImage(arm, "Joint", "stickround");
        stickImage(arm, "Bow", "bow");
        stickImage(root.Find("Body"), "Leg", "stick");
        child(root, "Health", typeof(HealthController)).GetComponent<HealthController>().maximumHealth = health;
        return root.GetComponent<StickmanArcherCharacter>();
    }

    [Fact]
    public void ArmourUpdateCopiesColoursEachHatAndHealth()
    {
        StickmanArcherCharacter enemy = newCharacter("Enemy", 100);
        StickmanArcherCharacter target = newCharacter("Player", 80);
        enemy.transform.Find("Body/Arm").gameObject.AddComponent<StickmanColorChange>().color = Color.red;
        child(enemy.transform.Find("Body"), "Cape", typeof(ArmorUpdateRegister));

        StickmanArmorUpdate.UpdateStickmanArmor(enemy, target, 1.5f);
        // The enemy's cape ends up under the target's Body, the same parent it had on the enemy.
        Assert.Same(target.transform.Find("Body"), target.GetComponentInChildren<ArmorUpdateRegister>().transform.parent);

        Image part(string path) => target.transform.Find(path).GetComponent<Image>();
        // Only the arm's stick and stickround images take the red. The bow on the same arm stays
        // white, and so does the leg, even though it uses the stick texture.
        Assert.Equal(Color.red, part("Body/Arm/Line").color);
        Assert.Equal(Color.red, part("Body/Arm/Joint").color);
        Assert.Equal(Color.white, part("Body/Arm/Bow").color);
        Assert.Equal(Color.white, part("Body/Leg").color);

        foreach (ShopArmorList.Armor armor in ShopArmorList.armors)
        {
            // A fresh target on each pass, so a hat left by the previous armour cannot inflate the
            // count.
            target = newCharacter("Player", 80);
            StickmanArmorUpdate.UpdateStickmanArmor(armor.prefab(), target, 1.12f);

            ArmorUpdateRegister[] hats = target.GetComponentsInChildren<ArmorUpdateRegister>(true);
            Assert.Equal(armor.path == "none" ? 0 : 1, hats.Length);
            if (hats.Length == 1)
            {
                Assert.Same(target.transform.Find("Body/Head"), hats[0].transform.parent);
                Assert.Equal("armor_" + armor.path + "_image", hats[0].GetComponent<Image>().sprite.name);
            }
            HealthController health = target.GetComponentInChildren<HealthController>();
            // The expected 112 is 100 × 1.12, not the target's own 80 × 1.12 = 89.6. Both maximum
            // and current health are compared to three decimal places.
            Assert.Equal(112f, health.maximumHealth, 3);
            Assert.Equal(112f, health.currentHealth, 3);
        }
    }

    /// <summary>
    /// Set by newFlight; xUnit builds a new test-class instance per test, so each test gets its own
    /// flight.
    /// </summary>
    FlyStickmanController flyer;
    StickmanUpdater flyerUpdater;
    StickmanUpdater passenger;

    void newFlight()
    {
        GameObject fly = newObject("Flyer", null, false, typeof(FlyStickmanController));
        flyerUpdater = child(fly.transform, "Updater", typeof(StickmanUpdater), typeof(HealthController)).GetComponent<StickmanUpdater>();
        child(flyerUpdater.transform, "Collider", typeof(Collider2D));
        flyer = fly.GetComponent<FlyStickmanController>();
        // Although it is activated here, the test expects the flyer to be inactive after the step,
        // so it stays hidden until applyFlight.
        fly.SetActive(true);

        Transform man = child(null, "Passenger");
        passenger = child(man, "Updater", typeof(StickmanUpdater), typeof(StickmanMover)).GetComponent<StickmanUpdater>();
        passenger.transform.position = new Vector3(1, 3, 0);
        passenger.normalType = 2;
        passenger.stickman = child(man, "Archer", typeof(StickmanArcherController), typeof(Animator)).GetComponent<StickmanArcherController>();
        HealthController health = child(man, "Health", typeof(HealthController)).GetComponent<HealthController>();
        health.maximumHealth = 100;
        health.currentHealth = 40;
        StickmanArcherCharacter player = child(null, "Player", typeof(StickmanArcherCharacter)).GetComponent<StickmanArcherCharacter>();
        player.archer = child(player.transform, "Archer", typeof(StickmanArcherController)).GetComponent<StickmanArcherController>();
        // Links the console to the player, whose shot hitFlyer relies on.
        child(null, "Console", typeof(DragConsoleController)).GetComponent<DragConsoleController>().archerCharacter = player;
        EngineHost.Step();
    }

    // An arrow the player shoots, meeting the flyer where the engine moved it.
    void hitFlyer()
    {
        ArrowController arrow = dragAndRelease();
        arrow.transform.position = new Vector3(5, 0, 0);
        collide(arrow, flyerUpdater.transform.Find("Collider").GetComponent<Collider2D>());
        EngineHost.Step();
        // The step lets the destroy take effect; the comparison uses Unity's overloaded ==, which
        // reports a destroyed object as null.
        Assert.True(arrow == null);
    }

    [Fact]
    public void FlyingStickmanCarriesPassengerUntilArrowHit()
    {
        newFlight();
        Assert.False(flyer.gameObject.activeSelf);

        // applyFlight hides the passenger and copies its health (100 maximum, 40 current), its
        // normalType of 2 and its position (1,3,0) onto the flyer, with watchRight starting false.
        flyer.applyFlight(passenger.transform.parent);
        Assert.False(passenger.gameObject.activeInHierarchy);
        Assert.True(flyer.gameObject.activeSelf);
        HealthController health = flyerUpdater.GetComponent<HealthController>();
        Assert.Equal(100f, health.maximumHealth);
        Assert.Equal(40f, health.currentHealth);
        Assert.Equal(2, flyerUpdater.normalType);
        Assert.False(flyerUpdater.watchRight);
        Assert.Equal(new Vector3(1, 3, 0), flyerUpdater.transform.position);

        flyerUpdater.setWatchRight(true);
        // With the wall at x 5.6, the passenger lands at 4.6, one unit short of the wall, rather
        // than back at its starting x of 1.
        newObject("Wall", null, true, typeof(Collider2D)).transform.position = new Vector3(5.6f, 0, 0);
        hitFlyer();

        Assert.True(passenger.gameObject.activeInHierarchy);
        Assert.False(flyer.gameObject.activeSelf);
        Assert.Equal(4.6f, passenger.transform.position.x, 4);
        Assert.True(passenger.watchRight);
        // One arrow costs 10 health, taking it from 40 to 30, which leaves the passenger alive and
        // out of the die state.
        Assert.Equal(30f, health.currentHealth);
        Assert.False(passenger.stickman.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("die"));
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void FlyingStickmanHandsBackPassengerOnDeathAndStop()
    {
        newFlight();
        // Starting at 10, the same 10-point hit empties the health, so the passenger is handed
        // back playing die.
        passenger.transform.parent.GetComponentInChildren<HealthController>().currentHealth = 10;
        flyer.applyFlight(passenger.transform.parent);
        hitFlyer();
        Assert.True(passenger.gameObject.activeInHierarchy);
        Assert.False(flyer.gameObject.activeSelf);
        Assert.True(passenger.stickman.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("die"));

        // This second flight ends with stopFlight instead of a hit, and the watchRight set on the
        // flyer still carries over to the passenger.
        flyer.applyFlight(passenger.transform.parent);
        flyerUpdater.setWatchRight(true);
        flyer.stopFlight();
        Assert.True(passenger.gameObject.activeInHierarchy && passenger.watchRight);
        Assert.False(flyer.gameObject.activeSelf);
    }
}
