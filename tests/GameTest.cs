// Base of the tests: each test starts on an empty scene of the engine stand-in, with settings,
// inputs and the level number back at their start values.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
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

    /// <summary>Lets the level's intro (typing, camera tour) play out so the first task is live.</summary>
    protected static LevelScene Level(int level, GameObject[] tasks, string[] texts, Action<LevelScene> extra = null)
    {
        var scene = LevelScene.Build(level, tasks, texts, extra);
        Engine.Run(9f);
        return scene;
    }
}
