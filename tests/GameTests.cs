/*
 * xUnit tests that drive the sample scene through Game.Play input lines, then read positions,
 * angles, texts and sorting layers straight off the stub objects. xUnit builds a new instance for
 * each test, so each constructor run calls Game.Start, which clears the object list, and plays two
 * frames before the test body. The helpers look objects up by name on every call, so after a scene
 * reload they reach the new copies, while a Transform held from before still points at the old
 * one.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    /// <summary>
    /// These helpers throw a NullReferenceException when no object has the name or the object lacks
    /// the component.
    /// </summary>
    static Global global => GameObject.Find("Global").GetComponent<Global>();
    static Transform Find(string name) => GameObject.Find(name).transform;
    static string Text(string name) => GameObject.Find(name).GetComponent<TMPro.TextMeshProUGUI>().text;
    static string Layer(string name) => GameObject.Find(name).GetComponent<SpriteRenderer>().sortingLayerName;

    public GameTests()
    {
        Game.Start();
        // Two frames, so a scene loaded at the end of the first has its scripts started in the
        // second before any test body runs.
        Game.Play("2 0 0");
    }

    [Fact]
    public void StartKeepsGlobalAndLoadsSampleScene()
    {
        Assert.NotNull(GameObject.Find("Global"));
        Assert.Equal("Highest: 00 : 00", Text("Highest"));
    }

    [Fact]
    public void SheepMovesCapsBackwardsAndSteers()
    {
        var sheep = Find("Sheep");
        var body = sheep.GetComponent<Rigidbody2D>();
        Game.Play("2 1 0.05");
        Assert.Equal(new Vector2(5, 0), body.velocity);
        Assert.Equal(0, sheep.angle);
        Game.Play("2 -1 0");
        Assert.Equal(-1.5f, body.velocity.x, 3);
        Game.Play("1 0 -1");
        Assert.Equal(5, sheep.angle, 3);
        Game.Play("1 0 -1 Space");
        Assert.Equal(6, sheep.angle, 3);
        Game.Play("2 1 0");
        Assert.Equal<Vector2>(sheep.right * 1.25f, body.velocity);
    }

    [Fact]
    public void WolfChasesThenWalksItsPathBack()
    {
        var wolf = Find("Wolf");
        Game.Play("48 0 0");
        Assert.Equal(45, wolf.angle, 3);
        // Speed 3 times deltaTime 0.02 is 0.06 per frame along the diagonal toward the sheep at
        // the origin, so x gains 0.06/√2 in each of 49 frames: the constructor's second frame and
        // these 48.
        Assert.Equal(-8 + 49 * 0.06f / MathF.Sqrt(2), wolf.position.x, 3);
        Game.Play("1 0 0 Space");
        Game.Play("50 0 0");
        // After Space, 50 frames are enough to walk back over all 49 frames of movement to the
        // start at (-8, -8).
        Assert.Equal(new Vector3(-8, -8, 0), wolf.position);
        Assert.True(global.backwarding);
        Game.Play("1 0 0");
        Assert.False(global.backwarding);
    }

    [Fact]
    public void SpaceTogglesRewindAndEscapeQuits()
    {
        Game.Play("1 0 0 Space");
        Assert.True(global.backwarding);
        Game.Play("1 0 0 Space");
        Assert.False(global.backwarding);
        Game.Play("1 0 0 Escape");
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void HourglassRewindsAndTeleportsOnSheepAndObstacleOnly()
    {
        var hourglass = Find("HG");
        void AssertTeleported()
        {
            Assert.InRange(hourglass.position.x, -6, 64);
            Assert.InRange(hourglass.position.y, -9, 32);
            Assert.Equal(0, hourglass.position.x % 1 + hourglass.position.y % 1);
        }
        // The chained assignment keeps the wolf's position in wolf, so the first check shows that
        // touching the wolf leaves the hourglass where it is.
        var wolf = hourglass.position = Find("Wolf").position;
        Game.Play("1 0 0");
        Assert.Equal(wolf, hourglass.position);
        Assert.False(global.backwarding);
        hourglass.position = Find("Sheep").position = new Vector3(0.5f, 0.5f, 0);
        Game.Play("1 0 0");
        Assert.True(global.backwarding);
        AssertTeleported();
        hourglass.position = Find("Rock").position;
        Game.Play("1 0 0");
        AssertTeleported();
    }

    [Fact]
    public void ClockHandsTurnBackWhileRewinding()
    {
        var seconds = Find("Csec");
        var minutes = Find("Cmin");
        float s = seconds.angle, m = minutes.angle;
        Game.Play("20 0 0");
        // 20 frames turn the seconds hand back 1.44° each, 28.8° in all, and the minutes hand
        // 0.24° each, 4.8° in all.
        Assert.Equal(s - 28.8f, seconds.angle, 3);
        Assert.Equal(m - 4.8f, minutes.angle, 3);
        Assert.Equal("Ground", Layer("Csec"));
        Assert.Equal("Ground", Layer("Cmin"));
        Game.Play("1 0 0 Space");
        s = seconds.angle;
        Game.Play("10 0 0");
        // While rewinding, the seconds hand turns forward at the same 1.44° per frame: 10 frames
        // give 14.4°.
        Assert.Equal(s + 14.4f, seconds.angle, 3);
        Assert.Equal("Clock", Layer("Csec"));
        Assert.Equal("Clock", Layer("Cmin"));
    }

    [Fact]
    public void CountDownPadsRollsOverAndShowsRecord()
    {
        var countDown = GameObject.Find("Timer").GetComponent<CountDown>();
        countDown.timer = 59.99f;
        // 59.99 plus one 0.02 frame passes 60, so the display rolls over to 01 : 00.
        Game.Play("1 0 0");
        Assert.Equal("01 : 00", Text("Timer"));
        countDown.timer = 15;
        Game.Play("1 0 0");
        Assert.Equal("01 : 15", Text("Timer"));
        countDown.min = 10;
        countDown.timer = 2;
        Game.Play("1 0 0");
        Assert.Equal("10 : 02", Text("Timer"));
        global.min = 12;
        global.sec = 5;
        SceneManager.LoadScene("SampleScene");
        // The reload runs at the end of the first of these frames, and the rebuilt Highest text
        // shows the 12 : 05 set on Global.
        Game.Play("2 0 0");
        Assert.Equal("Highest: 12 : 05", Text("Highest"));
    }

    [Fact]
    public void CaughtSheepKeepsOnlyABetterTimeAndReloads()
    {
        void Catch(float time)
        {
            GameObject.Find("Timer").GetComponent<CountDown>().timer = time;
            Game.Play("1 0 0");
            // At x = -0.9 the wolf is closer to the sheep at the origin than their summed radii of
            // 1, so the next frame reports the catch.
            Find("Wolf").position = new Vector3(-0.9f, 0, 0);
            Game.Play("2 0 0");
        }
        var wolf = Find("Wolf");
        Catch(30);
        Assert.NotSame(wolf, Find("Wolf"));
        Assert.Equal("Highest: 00 : 30", Text("Highest"));
        Catch(10);
        // A 10 second run is shorter than the 30 already stored, so the record stays.
        Assert.Equal(30, global.sec);
        Assert.Equal("Highest: 00 : 30", Text("Highest"));
    }

    [Fact]
    public void CameraStandsOverTheSheep()
    {
        Game.Play("30 1 -0.5");
        var sheep = Find("Sheep").position;
        Assert.Equal(new Vector3(sheep.x, sheep.y, -10), Find("Camera").position);
    }

    [Fact]
    public void DebugTextShowsSteering()
    {
        Game.Play("1 0 -0.5");
        Assert.Equal("Debug: Steering -> -0.5", Text("Debug"));
    }
}
