// The example: plays the engine's part for one short level of the game on the stand-in. It builds
// the level in code, runs frames, delivers the triggers, button presses and animation events the
// engine would, and prints what the game shows.
using System;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        // Each task prefab carries the camera points QuestSystem reads, and the item under it is
        // tagged PickupItem.
        var teddy = LevelScene.TaskPrefab("FindTeddy");
        LevelScene.Obj("Teddy", teddy, "PickupItem").AddComponent<FindTask>();
        var ball = LevelScene.TaskPrefab("FindBall");
        LevelScene.Obj("FootBall", ball, "PickupItem").AddComponent<FindTask>();
        // Level 4 sets Constants.selectedLevel and newLevelOrder to 4, so the two tasks become
        // AllLevels[4].
        var scene = LevelScene.Build(4, new[] { teddy, ball }, new[] { "Find the teddy bear.", "Find the football." });
        // Only index 4 is read, because ShowObjective indexes levels by Constants.newLevelOrder;
        // the earlier entries are never reached.
        scene.objectives.levels = new[] { null, null, null, null, new ObjectiveManager.LevelObjectives { objectives = new[] { "Find the teddy", "Find the football", "Done" } } };

        foreach (var item in new[] { "Teddy", "FootBall" })
        {
            Engine.Run(4f);
            Console.WriteLine("Task: " + scene.quest.currentTask.name);
            Console.WriteLine("Mission text: " + GameObject.Find("MissionDiscription(Clone)/LevelText").GetComponent<UnityEngine.UI.Text>().text);
            Console.WriteLine("Objective: " + scene.objectives.objectiveText.text);
            Engine.Run(5f);
            var player = LevelScene.Player;
            var target = GameObject.Find(item);
            // Touch gives the player and item a BoxCollider if they lack one, then sends
            // OnTriggerEnter to both.
            LevelScene.Touch(player, target);
            Console.WriteLine("Player touches " + item + "; pick-up button shown: " + scene.refs.PickUp.activeSelf);
            scene.Press(scene.refs.PickUp);
            // The pick-up animation's event is raised by hand here.
            player.SendMessage("PickInHand");
            Engine.Run(1.5f);
            // A picked item counts as held once it is parented to the RightHand transform.
            Console.WriteLine(item + " in hand: " + (target.transform.parent == player.GetComponent<HandPosition>().RightHand));
            Console.WriteLine("Task completed; objective now: " + scene.objectives.objectiveText.text);
        }
        Engine.Run(5f);
        Console.WriteLine("Objective: " + scene.objectives.objectiveText.text);
        Console.WriteLine("Level complete panel shown: " + scene.completePanel.activeSelf);
        Console.WriteLine("Next level unlocked: " + PlayerPrefs.GetInt("UnlockedLevel", 0));
        // The exit code is 0 only when the level complete panel ended up active, otherwise 1.
        return scene.completePanel.activeSelf ? 0 : 1;
    }
}
