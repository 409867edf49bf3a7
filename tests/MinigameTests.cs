/*
 * Plays timed minigames whose progress is measured on pixel-cleaning sprites: shovelling snow, and
 * boiling water to throw on a frozen window that is then cleaned with a scraper and a towel.
 * T3Test wraps one-task level setup and the end-of-level check. It also builds a uniformly grey
 * 32x32 cleanable sprite and cameras to look at it. Each test builds its task through Task or the
 * Shovel/Boil builders and acts on the player with Use, pickup presses and animation-event
 * messages. It then runs the clock and checks timers, objectives, and the final win or fail panel.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public abstract class T3Test : GameTest
{
    protected static void Run(float s) { Engine.Run(s); }

    /// <summary>Plays a one-task level whose task prefab build fills; returns the spawned task.</summary>
    protected GameObject Task(int level, Action<GameObject> build, Action<LevelScene> extra = null, string name = "Task")
    {
        var t = LevelScene.TaskPrefab(name);
        build(t);
        Play(level, new[] { t }, null, extra);
        return F(name + "(Clone)");
    }

    protected void Leave(GameObject o) { LevelScene.Touch(P, o, false); }
    /// <summary>
    /// Animation events are simulated by sending the named message with its argument straight to
    /// the player.
    /// </summary>
    protected static void Anim(string e, object v = null) { P.SendMessage(e, v); }

    /// <summary>The level's one task ended: complete or fail panel shown, no exception thrown.</summary>
    protected void Ended(bool won)
    {
        Run(9);
        Assert.Equal(won, scene.completePanel.activeSelf);
        Assert.Equal(!won, scene.failPanel.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>A cleanable sprite (32x32, grey at alpha 205) 8 units wide, seen by cam.</summary>
    protected static CleanerTool Tool(GameObject parent, Camera cam, CleanerTool.ToolType type, Quaternion rot)
    {
        var g = O("Tex" + type, parent);
        g.transform.rotation = rot;
        g.transform.localScale = Vector3.one * 25;
        var sr = g.AddComponent<SpriteRenderer>();
        var tex = new Texture2D(32, 32);
        tex.SetPixels32(Enumerable.Repeat(new Color32(205, 205, 205, 205), 32 * 32).ToArray());
        sr.sprite = Sprite.Create(tex, new Rect(0, 0, 32, 32), Vector2.one * 0.5f);
        var t = g.AddComponent<CleanerTool>();
        t.fillRenderer = sr;
        t.myCam = cam;
        t.type = type;
        t.hardness = 1;
        return t;
    }

    protected static Camera Cam(GameObject parent, Vector3 pos, Quaternion rot)
    {
        // Naming by height keeps the shovel camera (y 20) and the window camera (y 0) distinct.
        var c = O("Cam" + pos.y, parent);
        c.transform.position = pos;
        c.transform.rotation = rot;
        return c.AddComponent<Camera>();
    }
}

public class MinigameTests : T3Test
{
    /// <summary>
    /// Level 3 snow task: a camera 20 units up looking straight down at the flat cleanable sprite.
    /// The scraper is 16x16 pixels, sampled at the Tip child of the Shovel pickup.
    /// </summary>
    void Shovel()
    {
        Task(3, t =>
        {
            var m = t.AddComponent<Level3Manager>();
            m.TaskTime = 0.25f;
            m.texture = new Texture2D(1, 1);
            m.snowfall = O("Snowfall", t, active: false);
            m.Decoration_hanging = O("Deco", t);
            m.shovelPickPosition = m.handTarget = m.hand_LTargetInPlayer = O("PickPos", t).transform;
            var tool = m.cleanTool = Tool(t, Cam(t, new Vector3(0, 20, 0), Quaternion.Euler(90, 0, 0)), CleanerTool.ToolType.shovel, Quaternion.Euler(90, 0, 0));
            // On the 32-pixel texture a 16x16 scraper covers one quarter per stroke, so the four
            // strokes at (±2, ±2) clear it; each ±2 is the centre of a 4-unit quadrant of the
            // 8-unit sprite.
            tool.scraperSize = new Vector2(16, 16);
            tool.getPixalAt = O("Tip", O("Shovel", t, tag: "PickupItem")).transform;
            var pile = O("SnowPile", t);
            var cs = pile.AddComponent<CleanSnow>();
            cs.cleanerTool = tool;
            cs.snowEffect = O("Fx", pile).AddComponent<ParticleSystem>();
            O("SnowArea", pile, tag: "UseItem");
        }, s =>
        {
            // The extra scene objects include FillBarFlies, whose Image fill is the snow progress
            // read back by Stroke.
            O("MainDoorOut");
            O("Outer Floor").AddComponent<MeshRenderer>();
            O("FillBarFlies").AddComponent<Image>();
            s.refs.DigitalClockSprite.AddComponent<RectTransform>();
        });
    }

    /// <summary>
    /// Places the player, starts a shovel use, waits 1.2 s, fires the EndShovel event and returns
    /// the progress fill.
    /// </summary>
    float Stroke(float x, float z)
    {
        P.transform.position = new Vector3(x, 0, z);
        Use(F("SnowArea"));
        Run(1.2f);
        Anim("EndShovel");
        return F("FillBarFlies").GetComponent<Image>().fillAmount;
    }

    [Fact]
    public void J12_ShovelStrokesClearTheSnowToWin()
    {
        Shovel();
        Assert.Equal("00:15", scene.refs.Timer_Text.text);
        Use(F("SnowArea"));
        // Using the snow area before holding the shovel only shows a prompt, which clears after
        // 3.1 s.
        Assert.Equal("Bring shovel from garage. ", Dialog);
        Run(3.1f);
        Assert.Null(Dialog);
        Leave(F("SnowArea"));

        PressPickUpAt(F("Shovel"));
        Run(0.5f);
        Assert.Equal(P.GetComponent<HandPosition>().RightHand, F("Shovel").transform.parent);
        Assert.Equal("Snow Cleared", scene.refs.BarText.text);
        Assert.True(scene.refs.DigitalClockSprite.activeSelf);

        float first = Stroke(-2, -2);
        Assert.InRange(first, 0.05f, 0.9f);
        Assert.True(scene.refs.Use.activeSelf);
        // Progress rises with each stroke and reaches exactly 1 on the fourth, which also hides
        // the Use button.
        Assert.True(Stroke(2, -2) > first);
        Stroke(-2, 2);
        Assert.Equal(1f, Stroke(2, 2));
        Assert.False(scene.refs.Use.activeSelf);
        Ended(true);
        // Fifteen more seconds after winning still show no fail panel.
        Run(15);
        Assert.False(scene.failPanel.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J12_ShovelTimeRunsOutToLose()
    {
        Shovel();
        PressPickUpAt(F("Shovel"));
        Run(0.5f);
        Stroke(0, 0);
        // With one stroke done and 9.5 s more elapsed, the timer reads "00:06"; 6 s after that,
        // snowfall is on and the level fails.
        Run(9.5f);
        Assert.Equal("00:06", scene.refs.Timer_Text.text);
        Run(6);
        Assert.True(F("Snowfall").activeSelf);
        Ended(false);
    }

    /// <summary>
    /// Level 7 task: a stove, water bottle, hidden jug and window drop place, plus a
    /// window-cleaning camera with its own UI. The cleanable sprite sits 10 units in front of that
    /// camera with a 20 s limit and a 6x6 scraper. It returns the spawned manager.
    /// </summary>
    Level7Manager Boil()
    {
        Task(7, t =>
        {
            var m = t.AddComponent<Level7Manager>();
            t.AddComponent<LevelTargets>().targets = new Transform[0];
            m.throwWaterGlow = O("Glow", t, active: false);
            m.Door = O("GarageDoor", t, tag: "UseItem", active: false);
            m.WindowCleanCamera = O("WinCam", t, active: false);
            m.CleanUI = O("CleanUI", t, active: false);
            m.toolObjects = new[] { O("Scraper", m.CleanUI), O("Towel", m.CleanUI) };
            foreach (var g in m.toolObjects) g.AddComponent<RectTransform>();
            m.car = O("Car", t).transform;
            m.carMove = O("CarEnd", t).transform;
            m.carMove.position = new Vector3(0, 0, 5);
            m.JugHandPos = m.DropPosition = O("DropPos", t).transform;
            m.EndDad = O("EndDad", t, active: false);
            var tool = m.paintingScript = Tool(t, Cam(m.WindowCleanCamera, Vector3.zero, Quaternion.identity), CleanerTool.ToolType.Scraper, Quaternion.identity);
            tool.transform.position = new Vector3(0, 0, 10);
            tool.enabled = false;
            tool.TotalTime = 20;
            tool.brushRadious = 12;
            tool.scraperSize = new Vector2(6, 6);
            tool.timerText = O("Clock", m.CleanUI).AddComponent<Text>();
            var b = O("Stove", t, tag: "UseItem").AddComponent<BoilWater>();
            b.gameObject.AddComponent<BoxCollider>();
            b.FireSmoke = O("Smoke", t, active: false);
            b.WaterJug = O("Jug", t, tag: "PickupItem", active: false);
            O("WaterEffect", b.WaterJug, active: false);
            b.window = O("Window", t, tag: "dropPlace");
            b.window.AddComponent<BoxCollider>();
            var u = O("WaterBottle", t, tag: "UseItem");
            u.AddComponent<BoxCollider>();
            u.AddComponent<Animator>();
            u.AddComponent<UseBottle>();
            O("HandPostion", t);
        }, s => { O("DoorOpenerGarage").AddComponent<BoxCollider>(); O("UI"); });
        return UnityEngine.Object.FindObjectOfType<Level7Manager>();
    }

    /// <summary>A mouse stroke across pixel row py of the window sprite.</summary>
    void Wipe(Level7Manager m, float py)
    {
        var c = m.paintingScript.myCam;
        // Maps pixel coordinates onto the 8-unit sprite at z 10: px 0..32 spans -4..4, so py 4
        // gives (4/32 - 0.5) × 8 = -3. The result is projected to screen through the cleaning
        // camera.
        Func<float, Vector3> at = px => c.WorldToScreenPoint(new Vector3((px / 32 - .5f) * 8, (py / 32 - .5f) * 8, 10));
        // Press at the left edge, drag to the right edge and release, one engine step each, so the
        // stroke spans the full row.
        Input.SetMouse(at(0.5f), true);
        Engine.Step();
        Input.SetMouse(at(31.5f), true);
        Engine.Step();
        Input.SetMouse(at(31.5f), false);
        Engine.Step();
    }

    [Fact]
    public void J13_WindowCleanedWithScraperThenTowel()
    {
        var m = Boil();
        var tool = m.paintingScript;
        // Throwing water on the windscreen enters cleaning mode after 3.1 s: the cleaning UI and
        // camera appear, the main UI is hidden and the main camera is off.
        UnityEngine.Object.FindObjectOfType<BoilWater>().WaterDroppedOnScreen();
        Run(3.1f);
        Assert.NotNull(F("CleanUI"));
        Assert.NotNull(F("WinCam"));
        Assert.Null(F("UI"));
        Assert.False(scene.mainCamera.enabled);
        m.OnSelectToolDown(0);
        Wipe(m, 4);
        Wipe(m, 12);
        // Two scraper rows clean between 40% and 70%; switching to tool 1 changes the type to
        // Towel.
        Assert.InRange(tool.percentageDone, 0.4f, 0.7f);
        Assert.True(tool.enabled);
        m.OnSelectToolDown(1);
        Assert.Equal(CleanerTool.ToolType.Towel, tool.type);
        Wipe(m, 20);
        Wipe(m, 28);
        Engine.Step();
        // After two towel rows and one more step, more than 90% is cleaned and the tool disables
        // itself; 2.1 s later the main view is restored.
        Assert.True(tool.percentageDone > 0.9f);
        Assert.False(tool.enabled);
        Run(2.1f);
        Assert.Null(F("CleanUI"));
        Assert.NotNull(F("UI"));
        Assert.True(scene.mainCamera.enabled);
        Use(F("GarageDoor"));
        Ended(true);
    }

    [Fact]
    public void J13_WindowCleaningTimesOutToFail()
    {
        var m = Boil();
        UnityEngine.Object.FindObjectOfType<BoilWater>().WaterDroppedOnScreen();
        Run(3.1f);
        Wipe(m, 16);
        // One wipe and 10.5 s leave the clock at "00:09"; 10 s later the tool has stopped, and the
        // garage door still refuses.
        Run(10.5f);
        Assert.Equal("00:09", F("Clock").GetComponent<Text>().text);
        Run(10);
        Assert.False(m.paintingScript.enabled);
        Use(F("GarageDoor"));
        Assert.Equal("Clean snow from screen first... ", Dialog);
        Ended(false);
    }

    [Fact]
    public void J14_BoilWaterThrowItThenDriveOff()
    {
        var m = Boil();
        // Using the stove before filling the pan only shows a prompt.
        Use(F("Stove"));
        Assert.Equal("Add water in pan. ", Dialog);
        Run(2.1f);
        Assert.Null(Dialog);
        Leave(F("Stove"));
        Use(F("WaterBottle"));
        Run(4.6f);
        Assert.Equal(1, ObjectiveNumber);
        Leave(F("WaterBottle"));
        Use(F("Stove"));
        Assert.Equal(2, ObjectiveNumber);
        Assert.NotNull(F("Smoke"));
        Run(5.2f);
        // Substring(3) keeps the seconds of the "mm:ss" timer text.
        Assert.InRange(int.Parse(scene.refs.DigitalTimer.text.Substring(3)), 8, 10);
        // When the boil finishes, the timer reads "00:30", the smoke is gone, the glow shows, the
        // clock sprite is hidden and the objective is 3.
        Run(11.5f);
        Assert.Equal("00:30", scene.refs.DigitalTimer.text);
        Assert.Null(F("Smoke"));
        Assert.NotNull(F("Glow"));
        Assert.False(scene.refs.DigitalClockSprite.activeSelf);
        Assert.Equal(3, ObjectiveNumber);

        PressPickUpAt(F("Jug"));
        Run(1.6f);
        Assert.Equal(P.GetComponent<HandPosition>().RightHand, F("Jug").transform.parent);
        PressPickUpAt(F("Window"));
        // The first WaterThrow event shows the water effect; the second removes the jug and moves
        // the objective to 5.
        Anim("WaterThrow");
        Assert.NotNull(F("WaterEffect"));
        Anim("WaterThrow");
        Run(0.1f);
        Assert.Null(F("Jug"));
        Assert.Equal(5, ObjectiveNumber);
        Use(F("GarageDoor"));
        Assert.Equal("Clean snow from screen first... ", Dialog);
        Leave(F("GarageDoor"));

        Run(3.1f);
        m.OnSelectToolDown(0);
        // Four rows spaced 8 pixels apart clean the window, so the garage door now works.
        foreach (var y in new[] { 4, 12, 20, 28 }) Wipe(m, y);
        Run(2.1f);
        Use(F("GarageDoor"));
        Assert.NotNull(F("EndDad"));
        // Using the door shows EndDad and removes the player, and after 3 s the car has reached
        // carMove.
        Assert.Null(P);
        Run(3);
        Assert.Equal(m.carMove.position, m.car.position);
        Ended(true);
    }
}
