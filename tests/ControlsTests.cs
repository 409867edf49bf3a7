/*
 * Checks the player's movement, the camera and the interaction buttons on built levels by setting
 * ETCInput axes and buttons directly and stepping the engine. The movement test reads positions,
 * angles and camera distances against ranges after fixed run times. The tutorial test compares
 * level indexes 0 and 1. The button test touches each object of a chores task in turn and checks
 * which button shows, which InteractionManager target is set, and what pressing it does.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControlsTests : GameTest
{
    /// <summary>
    /// Sets the whole input at once, with the touch and vertical axes zeroed, so no earlier input
    /// lingers between steps.
    /// </summary>
    static void Controls(float h, bool up)
    {
        ETCInput.SetAxis("Horizontal", h);
        ETCInput.SetAxis("HorizontalTouch", 0);
        ETCInput.SetAxis("Vertical", 0);
        ETCInput.SetButton("Up", up);
    }

    /// <summary>
    /// Distance from the main camera to the player's CamFollow point, about 2 when nothing blocks
    /// the view.
    /// </summary>
    static float Dist(LevelScene s) { return Vector3.Distance(s.mainCamera.transform.position, LevelScene.Player.GetComponent<PlayerController>().CamFollow.position); }

    [Fact]
    public void J4_PlayerWalksRunsTurnsFallsBackAndTheCameraFollows()
    {
        GameObject hit = null, house = null;
        var s = Level(4, new[] { LevelScene.TaskPrefab("Walk") }, new[] { "Walk." }, sc =>
        {
            hit = LevelScene.Obj("CamHit");
            hit.AddComponent<CameraHitCheck>();
            house = LevelScene.Obj("Home", null, "House");
        });
        var p = LevelScene.Player;
        var pc = p.GetComponent<PlayerController>();
        // The camera's SmoothFollow targets CamFollow and settles about 2 units away.
        Assert.Same(pc.CamFollow, s.mainCamera.GetComponent<SmoothFollow>().target);
        Assert.InRange(Dist(s), 1.9f, 2.1f);

        // Holding Up for 1 s walks about 1.5 units along z. Running then adds more than 3 units in
        // the next second.
        Controls(0, true);
        Engine.Run(1f);
        float walked = p.transform.position.z;
        Assert.InRange(walked, 1.4f, 1.6f);
        Assert.True(p.GetComponent<Animator>().GetFloat("motion") > 0.5f);
        // The run button is switched on by hand. While running it shows walkSprite, and after the
        // second press it shows runSprite again.
        s.refs.runButton.SetActive(true);
        s.Press(s.refs.runButton);
        Assert.True(pc.isRun);
        Assert.Same(s.refs.walkSprite, s.refs.runButton.GetComponent<Image>().sprite);
        Engine.Run(1f);
        Assert.True(p.transform.position.z - walked > 3f);
        s.Press(s.refs.runButton);
        Assert.Same(s.refs.runSprite, s.refs.runButton.GetComponent<Image>().sprite);

        // Horizontal 1 turns the player about 6 degrees in 1 s. Once an object named Ct1 exists,
        // half a second more brings the yaw to 19 to 22 degrees.
        Controls(1, false);
        Engine.Run(1f);
        Assert.InRange(p.transform.eulerAngles.y, 5f, 7f);
        LevelScene.Obj("Ct1");
        Engine.Run(0.5f);
        Assert.InRange(p.transform.eulerAngles.y, 19f, 22f);
        Controls(0, false);
        ETCInput.SetAxis("Vertical", 1);
        // While isBusy is set, a held Vertical axis does not move the player. Once it is cleared,
        // the same input moves the player more than 0.5 units in 0.5 s.
        pc.isBusy = true;
        var at = p.transform.position;
        Engine.Run(0.5f);
        Assert.Equal(at, p.transform.position);
        pc.isBusy = false;
        Engine.Run(0.5f);
        Assert.True(Vector3.Distance(at, p.transform.position) > 0.5f);

        Controls(0, false);
        // A player at y = -5 is put back at y = 0, keeping x and z, within one frame.
        p.transform.position = new Vector3(1, -5, 2);
        Engine.Step();
        Assert.Equal(new Vector3(1, 0, 2), p.transform.position);

        Engine.Run(2f);
        Assert.InRange(Dist(s), 1.9f, 2.1f);
        // Touching CamHit with a House-tagged object pulls the camera in to about 0.7 units.
        // Ending the touch lets it return to about 2 within 2 s.
        LevelScene.Touch(hit, house);
        Engine.Run(2f);
        Assert.InRange(Dist(s), 0.6f, 0.8f);
        LevelScene.Touch(hit, house, false);
        Engine.Run(2f);
        Assert.InRange(Dist(s), 1.9f, 2.1f);
        // Level index 4 shows neither walk tutorial.
        Assert.False(s.tutorials.Level1Tutorial.activeSelf || s.tutorials.Swipe.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J4_LevelOneAndTwoShowTheirWalkTutorials()
    {
        // Level index 0 shows the first tutorial and the swipe hint. The hint hides one frame
        // after Ct1 exists and the stick turns.
        var s = Level(0, new[] { LevelScene.TaskPrefab("Walk") }, new[] { "Walk." });
        Assert.True(s.tutorials.Level1Tutorial.activeSelf);
        Assert.True(s.tutorials.Swipe.activeSelf);
        LevelScene.Obj("Ct1");
        Controls(1, false);
        Engine.Step();
        Assert.False(s.tutorials.Swipe.activeSelf);

        // Reset clears the scene so a second level can be built in the same test. Index 1 shows
        // only the second tutorial.
        Engine.Reset();
        s = Level(1, new[] { LevelScene.TaskPrefab("Walk") }, new[] { "Walk." });
        Assert.True(s.tutorials.Level2Tutorial.activeSelf);
        Assert.False(s.tutorials.Level1Tutorial.activeSelf || s.tutorials.Swipe.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J5_TriggersShowTheButtonsAndPressesReachTheTarget()
    {
        // A chores task with one object per interaction tag: pickup, wrong item, use, open and
        // NPC.
        var task = LevelScene.TaskPrefab("Chores");
        LevelScene.Obj("FootBall", task, "PickupItem");
        LevelScene.Obj("OldSock", task, "wrongItem");
        var tv = LevelScene.Obj("Tv", task, "UseItem");
        tv.AddComponent<AudioSource>();
        tv.AddComponent<TvTask>().TvImage = LevelScene.Obj("Screen", tv, null, false);
        LevelScene.Obj("glow", tv);
        LevelScene.Obj("Gate", task, "OpenItem").AddComponent<OpenBehaviour>().slide = Vector3.right;
        var dog = LevelScene.Obj("Dog", task, "NPC");
        dog.AddComponent<NavMeshAgent>();
        dog.AddComponent<Animator>();
        dog.AddComponent<LookBehaviour>();
        dog.AddComponent<AnimalBehaviour>();
        var s = Level(4, new[] { task }, new[] { "Chores." });
        var p = LevelScene.Player;
        var im = p.GetComponent<InteractionManager>();
        var r = s.refs;
        // Finds a child of the spawned task by path, such as "Tv/Screen". Transform.Find also
        // returns inactive children.
        GameObject Item(string n) { return s.quest.currentTask.transform.Find(n).gameObject; }

        // A wrong item offers PickUp just as a real one does. Leaving either hides the button and
        // clears ToPickUp.
        foreach (var n in new[] { "FootBall", "OldSock" })
        {
            LevelScene.Touch(p, Item(n));
            Assert.True(r.PickUp.activeSelf);
            Assert.Same(Item(n), im.ToPickUp);
            LevelScene.Touch(p, Item(n), false);
            Assert.False(r.PickUp.activeSelf);
            Assert.Null(im.ToPickUp);
        }

        LevelScene.Touch(p, Item("Tv"));
        Assert.True(r.Use.activeSelf);
        s.Press(r.Use);
        Assert.True(Item("Tv/Screen").activeSelf);
        Assert.False(Item("Tv/glow").activeSelf);
        LevelScene.Touch(p, Item("Tv"), false);
        Assert.False(r.Use.activeSelf);
        Assert.Null(im.ToUse);

        // Touching alone slides the gate by its slide vector within 1.1 s. The Open button is then
        // switched on by hand, and pressing it hides the button and sets the open trigger.
        LevelScene.Touch(p, Item("Gate"));
        Engine.Run(1.1f);
        Assert.Equal(Vector3.right, Item("Gate").transform.localPosition);
        Assert.Same(Item("Gate"), im.ToOpen);
        r.Open.SetActive(true);
        s.Press(r.Open);
        Assert.False(r.Open.activeSelf);
        Assert.True(p.GetComponent<Animator>().IsTriggerSet("open"));

        LevelScene.Touch(p, Item("Dog"));
        Assert.True(r.Talk.activeSelf && r.HelpButton.activeSelf);
        Assert.True(im.ToTalk == Item("Dog") && im.ToHelp == Item("Dog"));
        // Talking shows one greeting bubble within 0.1 s and a positive or negative reply 3.5 s
        // later. Help hides its button and gives the snowball question and its answer with the
        // same timing.
        s.Press(r.Talk);
        Engine.Run(0.1f);
        var data = Object.FindObjectOfType<Dialouges>().Game_Dialouges;
        Assert.Contains(Bubbles().Single(), data.Greetings.Select(d => d.my_Dialouge));
        Engine.Run(3.5f);
        Assert.Contains(Bubbles().Single(), data.Greet_Positive_Replies.Concat(data.Greet_Negative_Replies).Select(d => d.my_Dialouge));
        s.Press(r.HelpButton);
        Assert.False(r.HelpButton.activeSelf);
        Engine.Run(0.1f);
        Assert.Contains("Where are the snowballs?", Bubbles());
        Engine.Run(3.5f);
        Assert.Contains("Pick them up from the snow.", Bubbles());
        LevelScene.Touch(p, Item("Dog"), false);
        Assert.False(r.Talk.activeSelf);
        Assert.Null(im.ToTalk);

        // Pressing PickUp, even without the PickInHand event, hides the button and sets the
        // pickitem trigger.
        PressPickUpAt(Item("FootBall"));
        Assert.False(r.PickUp.activeSelf);
        Assert.True(p.GetComponent<Animator>().IsTriggerSet("pickitem"));

        // A Level6Manager is added after the level is built, and LevelScene.Set fills its body
        // field by name. Pressing OK then parents body to snowmanPos.
        var l6 = LevelScene.Obj("Snow").AddComponent<Level6Manager>();
        l6.minigame = LevelScene.Obj("Minigame", null, null, false);
        l6.snowmanPos = LevelScene.Obj("SnowmanPos");
        var body = LevelScene.Obj("Body");
        LevelScene.Set(l6, "body", body);
        r.OkButton.SetActive(true);
        s.Press(r.OkButton);
        Assert.Same(l6.snowmanPos.transform, body.transform.parent);
        Assert.Empty(Engine.Exceptions);
    }
}
