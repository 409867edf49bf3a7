/*
 * Plays four story levels through LevelScene, aliased S. Two homework mini-games open after a
 * chat, a girl asks for clothes until a choice ends level one, and a sick-day intro fades to black
 * before the story is read. A fourth test runs small effects that work without any task. Each test
 * builds its fixtures, optionally adjusts the scene in the callback given to Play or Engine.Load,
 * then advances time in fixed amounts and asserts on dialog, spawned clones and UI state. The
 * durations are chosen so every assertion falls between two dialog lines or inside a fade.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using S = LevelScene;

public class StoryTests : ChoreTest
{
    [Fact]
    public void J35_HomeworkGamesOpenAfterTheChatAndEndTheTask()
    {
        var puzzle = S.TaskPrefab("Puzzle");
        Box(Add<PuzzleGameTask>("Monica", puzzle, tag: "UseItem").gameObject);
        var solar = S.TaskPrefab("Solar");
        Box(Add<SolarSystemTask>("Chandler", solar, tag: "UseItem").gameObject);
        // The pause button is tagged and shown so the test can see it hidden during the chat and
        // shown again after the next task loads.
        Play(20, new[] { puzzle, solar }, new[] { "Help" }, x => { x.refs.PauseButton.tag = "PauseButton"; x.refs.PauseButton.SetActive(true); });

        Use("Monica");
        Engine.Run(0.1f);
        Assert.Equal("Mom can you please help me solve this puzzle?", Dialog);
        Assert.False(F("Monica").GetComponent<BoxCollider>().enabled);
        Assert.False(Shown(scene.refs.PauseButton));
        Engine.Run(4f);
        Assert.Equal("No Problem Monica. Let's solve it together.", Dialog);
        // The puzzle clone must be absent while the second line shows and present 3.5 seconds
        // later, so the game opens only after the chat.
        Assert.Null(F("PuzzleGame(Clone)"));
        Engine.Run(3.5f);
        Assert.NotNull(F("PuzzleGame(Clone)"));
        // EndGame is called directly instead of solving the puzzle, and it starts the closing
        // lines.
        F("Monica").GetComponent<PuzzleGameTask>().EndGame();
        Engine.Run(0.1f);
        Assert.Equal("Here you go Monica.", Dialog);
        Engine.Run(4f);
        Assert.Equal("Thanks Mom!", Dialog);
        // Twelve seconds cover the closing chat and the wait before the Solar task is spawned.
        Engine.Run(12f);
        Assert.NotNull(F("Solar(Clone)"));
        Assert.True(Shown(scene.refs.PauseButton));

        Use("Chandler");
        Engine.Run(0.1f);
        Assert.Equal("Mom can you please help me with my homework?", Dialog);
        // Chandler's reply arrives 7.5 seconds later, and by then the game clone already exists.
        Engine.Run(7.5f);
        Assert.Equal("Sure Chandler.", Dialog);
        Assert.NotNull(F("SolarSystem(Clone)"));
        F("Chandler").GetComponent<SolarSystemTask>().EndGame();
        Engine.Run(0.1f);
        Assert.Equal("Here you go Chandler.", Dialog);
        AssertLevelCompletes(12f);
    }

    [Fact]
    public void J38_GirlAsksForClothesThenTheChoiceEndsLevelOne()
    {
        var t = S.TaskPrefab("Clothes");
        var girl = Add<NPCFollow>("Girl", t);
        girl.gameObject.AddComponent<NavMeshAgent>();
        girl.gameObject.AddComponent<Animator>();
        S.Obj("CamPosition", girl.gameObject);
        // With startWalking set and a target at z = 5, the asserts after Play expect the girl
        // already at z 5 with ToWalking false.
        girl.startWalking = true;
        girl.startTarget = Box(S.Obj("StartPoint", t)).transform;
        girl.startTarget.localPosition = new Vector3(0, 0, 5);
        Button done = null;
        Play(0, new[] { t }, new[] { "Listen", "Clothes" }, x =>
        {
            // The task card is held back so the asserts can show MissionDiscription appearing only
            // after the girl's request.
            x.quest.showTaskOnStart = false;
            x.targets.gameObject.AddComponent<Level1Manager>();
            // With the player later moved to x = 4, the girl is expected to settle at x = 5, which
            // is 4 plus this point's local x of 1.
            x.playerPrefab.transform.Find("GirlFollowPoint").localPosition = new Vector3(1, 0, -1);
            var ui = Add<SelectedCloth>("ClothesUI", null);
            done = Add<Button>("Done", ui.gameObject);
            ui.DoneButton = done.gameObject;
            // DoneSelection is wired to the Done button so that pressing it makes the clothes
            // choice that ends the level.
            done.onClick.AddListener(ui.DoneSelection);
        });
        var cam = scene.mainCamera.GetComponent<SmoothFollow>();
        Assert.Equal("CamPosition", cam.target.name);
        Assert.Equal(5f, F("Girl").transform.position.z, 2);
        Assert.False(F("Girl").GetComponent<Animator>().GetBool("ToWalking"));
        Assert.Null(F("MissionDiscription(Clone)"));

        // The first touch of StartPoint shows the request and, after 4.5 seconds, returns the
        // camera to the player's CamFollow. A second touch must say nothing.
        S.Touch(F("Girl"), F("StartPoint"));
        Assert.Equal("Mom its cold outside. Get me some warm clothes", Dialog);
        Engine.Run(4.5f);
        Assert.Null(Dialog);
        Assert.Same(P.GetComponent<PlayerController>().CamFollow, cam.target);
        Assert.NotNull(F("MissionDiscription(Clone)"));
        S.Touch(F("Girl"), F("StartPoint"));
        Assert.Null(Dialog);
        P.transform.position = new Vector3(4, 0, 0);
        Engine.Run(1f);
        Assert.True(F("Girl").GetComponent<Animator>().GetBool("ToWalking"));
        Engine.Run(6f);
        Assert.Equal(5f, F("Girl").transform.position.x, 1);
        // Pressing Done sets the objective to Clothes and completes the level, and afterwards
        // ClothesUI is gone.
        done.Press();
        Assert.Equal("Clothes", Objective);
        AssertLevelCompletes(12f);
        Assert.Null(F("ClothesUI"));
    }

    [Fact]
    public void J39_SickDayWalkHomeUnderTheFadeThenReadTheStory()
    {
        var book = (GameObject)Resources.Load("ui_winterStory/sick_readBook");
        // The guard stops the component and its MOM (1)/Face children from being added again to
        // the same loaded prefab.
        if (!book.GetComponent<read_storySick>())
        {
            book.AddComponent<read_storySick>();
            S.Obj("Face", S.Obj("MOM (1)", book));
        }
        var t = S.TaskPrefab("sick_bedtime");
        Box(S.Obj("storyBook", t, "PickupItem"));
        Box(S.Obj("readstory", t, "UseItem"), false);
        splashscreen_live splash = null;
        Play(23, new[] { t }, new[] { "Book", "Read" }, x =>
        {
            // The rename makes the player's clone MOM(Clone), the object the reading step
            // positions.
            x.playerPrefab.name = "MOM";
            var intro = S.Obj("IntroLive", null, "MainLive");
            // Both walkers head for a door at z = 10. The asserts after Play expect DAD's motion
            // at 1 and Mom already at z 10.
            foreach (var n in new[] { "DAD", "Mom" })
            {
                var w = Add<moveInsideHome>(n, intro);
                w.gameObject.AddComponent<NavMeshAgent>();
                w.gameObject.AddComponent<Animator>();
                w.goal = S.Obj("Door", intro).transform;
                w.goal.position = new Vector3(0, 0, 10);
            }
            splash = Add<splashscreen_live>("Splash", null);
            splash.splash_screen = Add<Image>("Black", splash.gameObject);
            S.Obj("UI");
            S.Obj("Kit", S.Obj("first_aid"), null, false);
        });
        Assert.Equal(1f, F("DAD").GetComponent<Animator>().GetFloat("motion"));
        Assert.Equal(10f, F("Mom").transform.position.z, 2);
        Assert.Equal(0f, splash.splash_screen.color.a);
        // After 7.2 seconds the splash has set Checked. The following 1.8 seconds bring the black
        // image to full alpha.
        Engine.Run(7.2f);
        Assert.True(splash.Checked);
        Engine.Run(1.8f, 0.01f);
        Assert.Equal(1f, splash.splash_screen.color.a, 1);
        // Half a second later the intro is gone and insideHome_live has loaded. Another 5.5
        // seconds take the image back to zero alpha.
        Engine.Run(0.5f);
        Assert.Null(F("IntroLive"));
        Assert.NotNull(F("insideHome_live(Clone)"));
        Engine.Run(5.5f);
        Assert.True(splash.splash_screen.color.a <= 0f);

        // Picking up the book enables the readstory collider and sets the objective to Read.
        PickUpOrDrop("storyBook", false);
        Assert.True(F("readstory").GetComponent<BoxCollider>().enabled);
        Assert.Equal("Read", Objective);
        Use("readstory");
        // Using readstory puts MOM(Clone) at a fixed local position at once. One frame later the
        // task clone and UI are removed and the camera follows Face.
        Assert.Equal(new Vector3(0.06f, 0.178f, -0.19f), F("MOM(Clone)").transform.localPosition);
        Engine.Step();
        Assert.Null(F("sick_bedtime(Clone)"));
        Assert.Equal("Face", scene.mainCamera.GetComponent<SmoothFollow>().target.name);
        Assert.Null(F("UI"));
        Engine.Run(4.2f);
        Assert.NotNull(F("first_aid/Kit"));
        AssertLevelCompletes(12f);
    }

    [Fact]
    public void J40_SmallEffectsRunOnTheirOwn()
    {
        // Fixing the seed makes any random choice in these effects repeat the same way on every
        // run.
        Random.InitState(3);
        UserPrefs.isSound = false;
        var tex = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1) };
        GameObject pipe = null;
        Engine.Load(() =>
        {
            Add<Renderer>("Water", null).gameObject.AddComponent<TextureAnimation>();
            var blink = Add<Renderer>("Face", null).gameObject.AddComponent<testInput>();
            // The face must show tex[1] at 2.07 seconds (1 + 1.07) and tex[0] at 2.13 seconds
            // (plus 0.06).
            blink.charTexture = tex;
            Add<WheelRotate>("Wheel", null).move = true;
            Add<WheelRotate>("Parked", null);
            var target = S.Obj("Target").transform;
            target.position = new Vector3(1, 2, 3);
            var demo = Add<DemoID>("Demo", null);
            demo.Target = target;
            demo.player_animator = demo.gameObject.AddComponent<Animator>();
            var dem = Add<Animator>("Dem", null).gameObject.AddComponent<Dem>();
            dem.Hand_Target = dem.Hand_Hint = target;
            dem.hint = 0.5f;
            // The radio is marked playing and must be stopped within one second, with sound
            // switched off above.
            Add<AudioSource>("Radio", null).gameObject.AddComponent<soundcheck>().GetComponent<AudioSource>().isPlaying = true;
            Add<MenuAnimationController>("Menu", null);
            pipe = S.Obj("Pipe");
            pipe.transform.localEulerAngles = new Vector3(0, 0, 90);
            pipe.AddComponent<Button>();
            var p = pipe.AddComponent<PipeObject>();
            p.type = PipeObject.PipeType.curve;
            p.isPartOfPath = true;
        });
        Engine.Run(1f);
        // After one second the water offset reads 0.78 and the moving wheel sits at 60 degrees
        // about x. The wheel without move stays unrotated.
        Assert.Equal(0.78f, F("Water").GetComponent<Renderer>().material.mainTextureOffset.x, 2);
        Assert.Equal(60f, F("Wheel").transform.localEulerAngles.x, 1);
        Assert.Equal(Quaternion.identity, F("Parked").transform.localRotation);
        Assert.False(F("Radio").GetComponent<AudioSource>().isPlaying);
        Engine.Run(1.07f, 0.01f);
        Assert.Same(tex[1], F("Face").GetComponent<Renderer>().material.mainTexture);
        Engine.Run(0.06f, 0.01f);
        Assert.Same(tex[0], F("Face").GetComponent<Renderer>().material.mainTexture);

        // OnAnimatorIK is sent by hand. Demo must put the right hand on the target at full weight,
        // and Dem's weight must be 0.3 times deltaTime with its elbow hint on the target.
        F("Demo").SendMessage("OnAnimatorIK");
        var a = F("Demo").GetComponent<Animator>();
        Assert.Equal(new Vector3(1, 2, 3), a.GetIKPosition(AvatarIKGoal.RightHand));
        Assert.Equal(1f, a.GetIKPositionWeight(AvatarIKGoal.RightHand));
        F("Dem").SendMessage("OnAnimatorIK");
        a = F("Dem").GetComponent<Animator>();
        Assert.Equal(0.3f * Time.deltaTime, a.GetIKPositionWeight(AvatarIKGoal.RightHand), 4);
        Assert.Equal(new Vector3(1, 2, 3), a.GetIKHintPosition(AvatarIKHint.RightElbow));

        // Only the existence of these public methods is checked, through reflection.
        foreach (var m in new[] { "hitsound", "AttackHitEvent", "AttackStartEvent", "HideWeapon" })
            Assert.NotNull(F("Menu").GetComponent<MenuAnimationController>().GetType().GetMethod(m));

        var pipeScript = pipe.GetComponent<PipeObject>();
        int turns = 0;
        while (!pipeScript.isConnected && turns++ < 4) pipe.GetComponent<Button>().Press();
        Assert.True(pipeScript.isConnected);
        Assert.Equal(90f, pipe.transform.localEulerAngles.z, 1);
        pipe.GetComponent<Button>().Press();
        Assert.False(pipeScript.isConnected);
        for (int i = 0; i < 3; i++) pipe.GetComponent<Button>().Press();
        Assert.True(pipeScript.isConnected);
        Assert.Empty(Engine.Exceptions);
    }
}
