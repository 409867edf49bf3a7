// Base of the tests: each test starts on an empty scene of the engine stand-in, with settings,
// inputs and the level number back at their start values. It also holds the helpers the test files
// share: making objects, acting as the player on the level built last, and reading what it shows.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    /// <summary>The level built last by Level or BuildLevel: the one the helpers below act on and read.</summary>
    protected LevelScene scene;

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        foreach (var axis in new[] { "Horizontal", "Vertical", "HorizontalTouch" }) ETCInput.SetAxis(axis, 0);
        ETCInput.SetButton("Up", false);
        UnityEngine.SceneManagement.SceneManager.onSceneLoad = null;
        Constants.selectedLevel = Constants.newLevelOrder = 0;
    }

    public void Dispose() { Engine.Reset(); }

    /// <summary>Builds the level, its intro not played yet, as the scene the helpers act on.</summary>
    protected LevelScene BuildLevel(int level, GameObject[] tasks, string[] texts, Action<LevelScene> extra = null)
    {
        return scene = LevelScene.Build(level, tasks, texts, extra);
    }

    /// <summary>Builds the level and lets its intro (typing, camera tour) play out so the first task is live.</summary>
    protected LevelScene Level(int level, GameObject[] tasks, string[] texts, Action<LevelScene> extra = null)
    {
        var built = BuildLevel(level, tasks, texts, extra);
        Engine.Run(9f);
        return built;
    }

    /// <summary>
    /// Plays the level of these task prefabs past its intro: the task names are the mission texts,
    /// the objectives are the texts given or else "0", "1", ..., and the player carries the points
    /// its followers (the girl, the dog) walk to.
    /// </summary>
    protected void Play(int level, GameObject[] tasks, string[] objectives = null, Action<LevelScene> extra = null)
    {
        Level(level, tasks, tasks.Select(t => t.name).ToArray(), x =>
        {
            SetObjectives(x, level, objectives ?? Enumerable.Range(0, 40).Select(i => "" + i).ToArray());
            LevelScene.Obj("GirlFollowPoint", x.playerPrefab);
            LevelScene.Obj("DogFollowPoint", x.playerPrefab);
            if (extra != null) extra(x);
        });
    }

    /// <summary>Gives level number `level` of the built scene its objective texts, in the order they are reached.</summary>
    protected static void SetObjectives(LevelScene built, int level, params string[] texts)
    {
        built.objectives.levels = new ObjectiveManager.LevelObjectives[level + 1];
        built.objectives.levels[level] = new ObjectiveManager.LevelObjectives { objectives = texts };
    }

    /// <summary>The spawned player.</summary>
    protected static GameObject P { get { return LevelScene.Player; } }

    /// <summary>The active object of that name, or null.</summary>
    protected static GameObject F(string name) { return GameObject.Find(name); }

    /// <summary>The first active object of type T, or null.</summary>
    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    /// <summary>A new object (under parent when given) at local (x, 0, z), tagged and active as asked.</summary>
    protected static GameObject O(string name, GameObject parent = null, float x = 0, float z = 0, string tag = null, bool active = true)
    {
        var g = LevelScene.Obj(name, parent, tag, active);
        g.transform.localPosition = new Vector3(x, 0, z);
        return g;
    }

    /// <summary>A new object made as O makes it, with a component T added; returns the component.</summary>
    protected static T Add<T>(string name, GameObject parent = null, float x = 0, float z = 0, string tag = null, bool active = true) where T : Component
    {
        return O(name, parent, x, z, tag, active).AddComponent<T>();
    }

    /// <summary>A new object made as O makes it, with the Animator and NavMeshAgent a walking character has.</summary>
    protected static GameObject Walker(string name, GameObject parent = null, float x = 0, float z = 0, string tag = null)
    {
        var g = O(name, parent, x, z, tag);
        g.AddComponent<Animator>();
        g.AddComponent<NavMeshAgent>();
        return g;
    }

    /// <summary>The player touches the target and presses the PickUp button.</summary>
    protected void PressPickUpAt(GameObject target)
    {
        LevelScene.Touch(P, target);
        scene.Press(scene.refs.PickUp);
    }

    /// <summary>
    /// Picks up or drops at the target: touches it, presses PickUp, delivers the pick animation's
    /// PickInHand event when asked, and plays 1.2 s so the pick-up or drop finishes (it takes 1 s).
    /// </summary>
    protected void PickUpOrDrop(GameObject target, bool pickInHandEvent = true)
    {
        PressPickUpAt(target);
        if (pickInHandEvent) P.SendMessage("PickInHand");
        Engine.Run(1.2f);
    }

    /// <summary>PickUpOrDrop at the active object of that name.</summary>
    protected void PickUpOrDrop(string name, bool pickInHandEvent = true) { PickUpOrDrop(F(name), pickInHandEvent); }

    /// <summary>The player touches the target and presses the Use button.</summary>
    protected void Use(GameObject target)
    {
        LevelScene.Touch(P, target);
        scene.Press(scene.refs.Use);
    }

    /// <summary>Use on the active object of that name.</summary>
    protected void Use(string name) { Use(F(name)); }

    /// <summary>Plays frames until the condition holds, for maxSeconds at most, and asserts that it holds.</summary>
    protected static void RunUntil(Func<bool> condition, float maxSeconds = 30f)
    {
        for (float t = 0; t < maxSeconds && !condition(); t += 0.05f) Engine.Step();
        Assert.True(condition());
    }

    /// <summary>The text of the tutorial dialog box while the box is shown (active itself), else null.</summary>
    protected string Dialog
    {
        get { return scene.tutorials.Dialog.transform.GetChild(0).gameObject.activeSelf ? scene.tutorials.Dialog_Text.text : null; }
    }

    /// <summary>The objective text shown.</summary>
    protected string Objective { get { return scene.objectives.objectiveText.text; } }

    /// <summary>The objective shown, for levels whose objective texts are their numbers "0", "1", ...</summary>
    protected int ObjectiveNumber { get { return int.Parse(Objective); } }

    /// <summary>The texts of the chat bubbles shown.</summary>
    protected static string[] Bubbles() { return UnityEngine.Object.FindObjectsOfType<ChatPanel>().Select(c => c._text.text).ToArray(); }

    /// <summary>Plays afterSeconds, then asserts the level-complete panel is shown and no exception was thrown.</summary>
    protected void AssertLevelCompletes(float afterSeconds)
    {
        Engine.Run(afterSeconds);
        Assert.True(scene.completePanel.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }
}
