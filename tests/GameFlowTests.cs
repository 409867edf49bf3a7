/*
 * Follows the game's flow between scenes: intro cutscene, loading screen, level start with its
 * camera tour, task turnover, and level complete or fail. Scenes installs an onSceneLoad hook that
 * appends each loaded scene name to loaded. When Game loads, the hook runs the caller's builder;
 * when the loading scene loads, it builds that scene's controller. Load and CutScene both depend
 * on this hook, so it must be in place before any load a test checks. loaded is cleared at the
 * start of each Scenes and Load call, so every assertion sees only the loads since then.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameFlowTests : GameTest
{
    /// <summary>
    /// A task prefab, optionally with a pick-up item under it that carries FindTask.
    /// </summary>
    static GameObject Task(string name, string item = null)
    {
        var t = LevelScene.TaskPrefab(name);
        if (item != null) LevelScene.Obj(item, t, "PickupItem").AddComponent<FindTask>();
        return t;
    }
    /// <summary>
    /// Scene names in the order the hook saw them since the last clear.
    /// </summary>
    static readonly List<string> loaded = new List<string>();
    /// <summary>
    /// The loading screen's controller, rebuilt by the hook each time the loading scene loads.
    /// </summary>
    static LoadingController loading;

    /// <summary>The build's scenes: the loading screen, and the level that game builds when "Game" loads.</summary>
    static void Scenes(System.Action game = null)
    {
        loaded.Clear();
        // Build index 1 is MainMenu and index 2 is Game, so Load(1) and Load(2) end in those
        // scenes.
        SceneManager.scenesInBuild = new List<string> { "Splash", "MainMenu", "Game" };
        SceneManager.onSceneLoad = n =>
        {
            loaded.Add(n);
            if (n == "Game" && game != null) game();
            // For the loading scene only, the hook wires a briefing text and a bar that starts
            // empty, so every later bar value comes from the load.
            if (n != GameManager.LoadingScene) return;
            loading = LevelScene.Obj("Loading").AddComponent<LoadingController>();
            loading.DiscriptionTxt = LevelScene.Obj("Briefing").AddComponent<Text>();
            loading.fillamount = LevelScene.Obj("Bar").AddComponent<Image>();
            loading.fillamount.fillAmount = 0;
        };
    }

    /// <summary>Loads the scene behind the loading screen, whose bar shows the load's progress each frame.</summary>
    static void Load(int scene)
    {
        loaded.Clear();
        var gm = SingeltonBase<GameManager>.Instance;
        // The first frame loads the loading screen and creates loading. Each later frame, up to 9,
        // checks that the bar equals the progress read just before it, and the loop stops once the
        // target is recorded as the second scene.
        gm.LoadLoadingScreen(scene);
        Engine.Step();
        var bar = loading.fillamount;
        for (int i = 0; loaded.Count < 2 && i < 9; i++)
        {
            float progress = gm.operation.progress;
            Engine.Step();
            Assert.Equal(progress, bar.fillAmount);
        }
        Engine.Step();
    }

    /// <summary>
    /// The alpha of the CanvasGroup on refs, which holds the buttons: 0 during the intro and 1 once
    /// the first task is live.
    /// </summary>
    static float Alpha(LevelScene s) { return s.refs.GetComponent<CanvasGroup>().alpha; }

    [Fact]
    public void J1_LevelRunsItsTasksInTurnToLevelComplete()
    {
        var first = Task("FindTeddy", "Teddy");
        LevelScene.Obj("CamPosition2", first).transform.localPosition = new Vector3(5, 2, 0);
        var tasks = new[] { first, Task("FindBall") };
        LevelScene scene = null;
        // The Game hook builds the level once the intro is skipped. Its extra step swaps in a
        // player prefab named Dad and points startPositionIndex 1 at a Door placed at (2, 0, 3).
        var intro = CutScene(0, () => scene = LevelScene.Build(0, tasks, new[] { "Find it.", "Second." }, s =>
        {
            (s.refs.players[0] = LevelScene.PlayerPrefab()).name = "Dad";
            s.refs.playerPositions = new[] { s.refs.playerPositions[0], LevelScene.Obj("Door").transform };
            s.refs.playerPositions[1].position = new Vector3(2, 0, 3);
            s.quest.AllLevels[0].current_player = PlayerTypes.Dad;
            s.quest.AllLevels[0].startPositionIndex = 1;
        }));
        intro.SkipBtn.Press();
        RunUntil(() => scene != null, 1f);
        Assert.Equal(new[] { "LoadingScreen", "Game" }, loaded);
        Engine.Run(1f);
        Assert.Equal("Find it.", GameObject.Find("MissionDiscription(Clone)/LevelText").GetComponent<Text>().text);
        Assert.Equal(new Vector3(2, 0, 3), GameObject.Find("Dad(Clone)").transform.position);
        // During the intro the show camera starts at (0, 3, -6), the buttons are invisible and the
        // arrow is off. After 2 s it is at CamPosition2, (5, 2, 0). After 4 s more the camera is
        // off, alpha is 1, the task is spawned and the arrow is on.
        Assert.True(scene.camShow.enabled);
        Assert.Equal(new Vector3(0, 3, -6), scene.camShow.transform.position);
        Assert.Equal(0f, Alpha(scene));
        Assert.False(scene.arrow.activeSelf);
        Engine.Run(2f);
        Assert.Equal(new Vector3(5, 2, 0), scene.camShow.transform.position);
        Engine.Run(4f);
        Assert.False(scene.camShow.enabled);
        Assert.Equal(1f, Alpha(scene));
        Assert.NotNull(GameObject.Find("FindTeddy(Clone)"));
        Assert.True(scene.arrow.activeSelf);

        // Completing a task turns the show camera back on at (0, 4, -8) on the next frame. 3.5 s
        // later the second task has replaced the first, with its own mission text and still a
        // single typewriter.
        scene.quest.TaskComplete();
        Engine.Step();
        Assert.True(scene.camShow.enabled);
        Assert.Equal(new Vector3(0, 4, -8), scene.camShow.transform.position);
        Engine.Run(3.5f);
        Assert.Null(GameObject.Find("FindTeddy(Clone)"));
        Assert.NotNull(GameObject.Find("FindBall(Clone)"));
        Assert.Equal("Second.", GameObject.Find("MissionDiscription(Clone)/LevelText").GetComponent<Text>().text);
        Assert.Single(Object.FindObjectsOfType<MissionTypeWriterController>());
        // Level index 0 is reported as level 1 in the analytics events. LevelStart:1 has been
        // logged twice by the time the second task runs.
        Assert.Equal(2, SingeltonBase<GAManager>.Instance.designEvents.FindAll(e => e == "GamePlay:LevelStart:1").Count);

        // Completing the last task shows both panels within 4.5 s, saves UnlockedLevel as 1 and
        // plays the completion clip.
        scene.quest.TaskComplete();
        Engine.Run(4.5f);
        Assert.True(scene.completePanel.activeSelf);
        Assert.True(scene.levelComplete.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Contains("GamePlay:LevelComplete:1", SingeltonBase<GAManager>.Instance.designEvents);
        Assert.Equal("LEVELCOMPLETIONSOUND", SingeltonBase<SoundManager>.Instance.gamePlayEffectsSource.clip.name);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J1_FailedTaskShowsFailPanelRestartsOrFailsTheLevel()
    {
        var scene = Level(4, new[] { Task("FindTeddy", "Teddy"), Task("FindBall") }, new[] { "Find it.", "Second." });
        // With the fail-panel flag on, failing shows the fail panel. RestartCurrentTask then
        // destroys the old clone, which makes it compare false, and spawns a fresh FindTeddy
        // clone.
        scene.quest.ShowTaskFailPanel = true;
        var first = scene.quest.currentTask;
        scene.quest.TaskComplete(false);
        Engine.Run(4.5f);
        Assert.True(scene.failPanel.activeSelf);
        scene.failPanel.SetActive(false);
        scene.quest.RestartCurrentTask();
        Engine.Step();
        Assert.False(first);
        Assert.Equal("FindTeddy(Clone)", scene.quest.currentTask.name);

        // With the flag off, failing a task fails the level: the fail panel shows but the complete
        // panel does not, UnlockedLevel stays 0 and the fail clip plays.
        scene.quest.ShowTaskFailPanel = false;
        scene.quest.TaskComplete(true);
        Engine.Run(3.5f);
        Assert.Equal("FindBall(Clone)", scene.quest.currentTask.name);
        scene.quest.TaskComplete(false);
        Engine.Run(4.5f);
        Assert.True(scene.failPanel.activeSelf);
        Assert.False(scene.completePanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal("LEVELFAIL", SingeltonBase<SoundManager>.Instance.gamePlayEffectsSource.clip.name);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J2_LoadingScreenBriefsAlternatesMusicAndFillsItsBar()
    {
        Scenes();
        // newLevelOrder 5 picks MissionBriefing[5] as the briefing, and with musicType false the
        // first load plays the menu clip.
        Constants.newLevelOrder = 5;
        Variables.musicType = false;
        var gm = SingeltonBase<GameManager>.Instance;
        var music = SingeltonBase<SoundManager>.Instance.musicSource;
        Load(2);
        Assert.Equal(new[] { "LoadingScreen", "Game" }, loaded);
        Assert.Equal(Constants.MissionBriefing[5], loading.DiscriptionTxt.text);
        Assert.Equal("MENUSOUND", music.clip.name);
        Assert.True(music.isPlaying && !music.mute);
        Assert.Equal(GameManager.GameState.GAMEPLAY, gm.GetCurrentGameState());

        // The next load switches to the gameplay clip and the main menu state.
        Load(1);
        Assert.Equal("GAMEPLAYSOUND", music.clip.name);
        Assert.Equal(new[] { "LoadingScreen", "MainMenu" }, loaded);
        Assert.Equal(GameManager.GameState.MAINMENU, gm.GetCurrentGameState());

        // With music off, the third load leaves the clip as the second load set it, and musicType
        // reads false.
        UserPrefs.isMusic = false;
        Load(2);
        Assert.Equal("GAMEPLAYSOUND", music.clip.name);
        Assert.False(Variables.musicType);
        Assert.Empty(Engine.Exceptions);
    }

    static CutSceneManager CutScene(int level, System.Action game = null)
    {
        Constants.selectedLevel = level;
        Scenes(game);
        CutSceneManager c = null;
        // Builds the cutscene's objects as the loaded scene, with Skip wired to the button. One
        // frame then runs their start.
        Engine.Load(() =>
        {
            c = LevelScene.Obj("CutScene").AddComponent<CutSceneManager>();
            c.CutSceneLayer = c.gameObject.AddComponent<Animator>();
            c.CutScene = new[] { LevelScene.Obj("Scene0", null, null, false) };
            c.StoryLinePaper = LevelScene.Obj("Paper");
            c.StoryLineTxt = LevelScene.Obj("Story", c.StoryLinePaper).AddComponent<Text>();
            c.TheENd = LevelScene.Obj("TheEnd", null, null, false).AddComponent<Text>();
            c.SkipBtn = LevelScene.Obj("Skip").AddComponent<Button>();
            c.SkipBtn.onClick.AddListener(c.Skip);
        });
        Engine.Step();
        return c;
    }

    [Fact]
    public void J3_IntroTypesTheStoryThenSkipsOrGoesStraightToLoading()
    {
        var c = CutScene(0);
        Assert.True(c.CutScene[0].activeSelf);
        Assert.False(c.StoryLinePaper.activeSelf);
        Assert.Empty(loaded);
        // LoadStoryText is sent by name. The paper shows within 1 s with the text beginning "A
        // cold", and the full StoryLine[0] stands 6 s later.
        c.SendMessage("LoadStoryText");
        Engine.Run(1f);
        Assert.True(c.StoryLinePaper.activeSelf);
        Assert.StartsWith("A cold", c.StoryLineTxt.text);
        Engine.Run(6f);
        Assert.Equal(Constants.StoryLine[0], c.StoryLineTxt.text);
        // FadeOut sets the layer's fadeOut trigger and logs the Stage:0 event.
        c.SendMessage("FadeOut");
        Assert.True(c.CutSceneLayer.IsTriggerSet("fadeOut"));
        Assert.Contains("GamePlay:Stage:0", SingeltonBase<GAManager>.Instance.designEvents);
        // Pressing Skip twice still loads the loading screen and Game only once.
        c.SkipBtn.Press();
        c.SkipBtn.Press();
        Engine.Run(0.5f);
        Assert.Equal(new[] { "LoadingScreen", "Game" }, loaded);

        // At level 3 the cutscene stays off and the game goes straight to the loading screen.
        c = CutScene(3);
        Engine.Run(0.5f);
        Assert.False(c.CutScene[0].activeSelf);
        Assert.Equal(new[] { "LoadingScreen", "Game" }, loaded);

        // LoadMainMenu leads through the loading screen to MainMenu.
        c = CutScene(0);
        c.LoadMainMenu();
        Engine.Run(0.5f);
        Assert.Equal(new[] { "LoadingScreen", "MainMenu" }, loaded);
        Assert.Empty(Engine.Exceptions);
    }
}
