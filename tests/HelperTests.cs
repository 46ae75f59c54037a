/*
 * Checks small helpers one by one. These are the achievement button's highlight and claim, a
 * push-out distance helper and a destroy-on-contact controller, touch events on a RectTransform,
 * and a JSON round trip.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelperTests : EngineTest
{
    [Fact]
    public void AchievementButtonHighlightsUntilClaimed()
    {
        newCanvas();
        GameObject button = newObject("Achievements", null, false, typeof(AchievementButtonController));
        GameObject highLight = newObject("HighLight", button.transform);
        button.SetActive(true);
        Assert.False(highLight.activeSelf);

        // Marking the achievement completed changes nothing until the button is switched off and
        // on again; only then does the highlight show.
        PlayerPrefs.SetInt("BuyCoinsAchievement completed", 1);
        button.SetActive(false);
        button.SetActive(true);
        Assert.True(highLight.activeSelf);

        button.GetComponent<AchievementButtonController>().showAchievement();
        Transform row = Object.FindObjectOfType<ArchievementController>().transform.Find("Rows/Row(Clone)");
        Assert.Equal("Buy coins", row.Find("Description").GetComponent<Text>().text);
        Transform claim = row.Find("Claim");
        Assert.True(claim.gameObject.activeSelf);
        // Claiming through the row's button hides both the claim button and the highlight, and
        // marks the first achievement claimed.
        claim.GetComponent<Button>().onClick.Invoke();
        Assert.False(highLight.activeSelf);
        Assert.False(claim.gameObject.activeSelf);
        Assert.True(ArchievementList.instance.archievements[0].isClaimed());
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void PhysicsHelpersPushOutAndDestroy()
    {
        // The box starts at the origin with the wall at x 0.8, and should end at x -0.2 with y
        // unchanged.
        newObject("Wall", null, true, typeof(Collider2D)).transform.position = new Vector3(0.8f, 0, 0);
        GameObject box = newObject("Box", null, true, typeof(Collider2D), typeof(DistanceTest));
        EngineHost.Run(0.1f);
        Assert.Equal(-0.2f, box.transform.position.x, 4);
        Assert.Equal(0f, box.transform.position.y, 4);

        GameObject killer = newObject("Killer", null, true, typeof(DestroyEverythingController));
        GameObject hit = newObject("Hit", null, true, typeof(Collider2D));
        GameObject touched = newObject("Touched", null, true, typeof(Collider2D));
        // One contact comes through a collision and one through a trigger. After a frame both
        // partners are destroyed and the killer remains, tested with the engine's null equality.
        collide(killer.transform, hit.GetComponent<Collider2D>());
        killer.SendMessage("OnTriggerEnter2D", touched.GetComponent<Collider2D>());
        EngineHost.Step();
        Assert.True(hit == null && touched == null);
        Assert.True(killer != null);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void RectTransformTouchRaisesEventsInsideOnly()
    {
        var go = new GameObject("Touch", typeof(RectTransform));
        go.transform.position = new Vector3(100, 100, 0);
        var touch = go.AddComponent<RectTransformTouch>();
        int downs = 0, clicks = 0;
        touch.onTouchDown.AddListener(() => downs++);
        touch.onClicked.AddListener(() => clicks++);
        EngineHost.Step();

        // A press and release at (300, 100) fall outside the rectangle and raise nothing.
        EngineHost.MouseDown(new Vector3(300, 100, 0));
        EngineHost.Step();
        EngineHost.MouseUp(new Vector3(300, 100, 0));
        EngineHost.Step();
        Assert.Equal(0, downs + clicks);

        EngineHost.MouseDown(new Vector3(90, 140, 0));
        EngineHost.Step();
        Assert.Equal(1, downs);
        // A release at a different inside point from the press still counts as a click.
        EngineHost.MouseUp(new Vector3(120, 80, 0));
        EngineHost.Step();
        Assert.Equal(1, clicks);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void JsonParseGivesTheDocumentBack()
    {
        // Compact text with a string, an array holding an integer and a decimal, a bool and a
        // null; ToString must give back exactly the same text.
        string json = "{\"name\":\"Archer\",\"coins\":[4000,0.99],\"owned\":true,\"hat\":null}";
        Assert.Equal(json, SimpleJSON.JSON.Parse(json).ToString());
    }
}
