using UnityEngine;
using Xunit;

public class GameFlowTests : GameTest
{
    [Fact]
    public void J1_LevelRunsItsTasksInTurnToLevelComplete()
    {
        var first = LevelScene.TaskPrefab("FindTeddy");
        LevelScene.Obj("Teddy", first, "PickupItem").AddComponent<FindTask>();
        var second = LevelScene.TaskPrefab("FindBall");
        var scene = Level(4, new[] { first, second }, new[] { "Find it.", "Second." });
        Assert.NotNull(GameObject.Find("FindTeddy(Clone)"));
        Assert.NotNull(LevelScene.Player);
        Assert.True(scene.arrow.activeSelf);

        scene.quest.TaskComplete();
        Engine.Run(3.5f);
        Assert.Null(GameObject.Find("FindTeddy(Clone)"));
        Assert.NotNull(GameObject.Find("FindBall(Clone)"));

        scene.quest.TaskComplete();
        Engine.Run(4.5f);
        Assert.True(scene.completePanel.activeSelf);
        Assert.True(scene.levelComplete.activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("UnlockedLevel"));
    }
}
