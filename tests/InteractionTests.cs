/*
 * Drives a built level scene through player interactions and checks what each one changes. The
 * interactions covered are picking up and dropping items against their tasks, talking to NPCs in
 * chat bubbles, and tutorial prompts with the house-door fade. Each test builds task prefabs with
 * LevelScene helpers and starts a level through Level. It then simulates touches and button
 * presses and advances the engine clock. It asserts on hand parenting, animator triggers,
 * objective text and which UI objects are active.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InteractionTests : GameTest
{
    /// <summary>
    /// Returns a scene setup action that fills 30 level slots with the same objective list g, so
    /// whichever level index a test passes, its objectives are read in the order given.
    /// </summary>
    static System.Action<LevelScene> Goals(params string[] g)
    {
        return x => x.objectives.levels = Enumerable.Repeat(new ObjectiveManager.LevelObjectives { objectives = g }, 30).ToArray();
    }

    [Fact]
    public void J06_PickUpAndDropHandItemsToTheirTasks()
    {
        var find = LevelScene.TaskPrefab("FindToolbox");
        LevelScene.Obj("Toolbox", find, "PickupItem").AddComponent<FindTask>();
        // The shoe is tagged wrongItem and given a Rigidbody so the test can check, below, that
        // picking it up strips the Rigidbody.
        LevelScene.Obj("OldShoe", find, "wrongItem").AddComponent<Rigidbody>();
        LevelScene.Obj("Mat", find, "dropPlace");
        var place = LevelScene.TaskPrefab("PlaceVase");
        var shelf = LevelScene.Obj("Shelf", place, "dropPlace");
        // The shelf is moved off the origin so that the vase's new parent after dropping is
        // clearly the shelf.
        shelf.transform.localPosition = new Vector3(2, 1, 0);
        LevelScene.Obj("Vase", place, "PickupItem").AddComponent<DropTask>().DropPosition = shelf.transform;
        var s = Level(4, new[] { find, place }, new[] { "Find the toolbox.", "Put the vase away." }, Goals("a", "b", "c", "d", "e"));
        var hands = P.GetComponent<HandPosition>();
        var anim = P.GetComponent<Animator>();

        var shoe = GameObject.Find("OldShoe");
        // A wrong item still uses the "pickitem" trigger and lands in the right hand, but dropping
        // it on the Mat leaves the objective at "a".
        PickUpOrDrop(shoe);
        Assert.True(anim.IsTriggerSet("pickitem"));
        Assert.Equal(hands.RightHand, shoe.transform.parent);
        Assert.Null(shoe.GetComponent<Rigidbody>());
        PickUpOrDrop("Mat");
        Assert.Null(shoe.transform.parent);
        Assert.False(hands.Grabed);
        Assert.Equal("a", Objective);

        var box = GameObject.Find("Toolbox");
        // The real find-task item uses the "pickupplant" trigger instead, snaps to a fixed offset
        // in the right hand with its collider off, and advances the objective to "b".
        PickUpOrDrop(box);
        Assert.True(anim.IsTriggerSet("pickupplant"));
        Assert.Equal(hands.RightHand, box.transform.parent);
        Assert.Equal(new Vector3(0.152f, 0.217f, 0.092f), box.transform.localPosition);
        Assert.False(box.GetComponent<BoxCollider>().enabled);
        Assert.Equal("b", Objective);
        // After 8 seconds the finished FindToolbox task clone has been removed from the scene.
        Engine.Run(8f);
        Assert.Null(GameObject.Find("FindToolbox(Clone)"));

        var vase = GameObject.Find("Vase");
        // The vase goes to hands.Hand rather than RightHand, and the PickUp button stays hidden
        // while it is held.
        PickUpOrDrop(vase);
        Assert.Equal(hands.Hand, vase.transform.parent);
        Assert.False(s.refs.PickUp.activeSelf);
        // Dropping on the shelf reparents the vase there and clears its tag; the objective then
        // reads "d".
        PickUpOrDrop("Shelf");
        Assert.Equal(GameObject.Find("Shelf").transform, vase.transform.parent);
        Assert.Equal("Untagged", vase.tag);
        Assert.Equal("d", Objective);
        AssertLevelCompletes(5f);
    }

    [Fact]
    public void J07_TalkGreetsAndAsksForHelpInBubbles()
    {
        // The NPCs are created inside the setup callback, so they are captured through these
        // locals.
        GameObject npc = null, bully = null;
        var s = Level(4, new[] { LevelScene.TaskPrefab("Talk") }, new[] { "Talk." }, x =>
        {
            npc = LevelScene.Obj("Neighbour", null, "NPC");
            bully = LevelScene.Obj("Bully", null, "NPC");
            foreach (var g in new[] { npc, bully })
            {
                g.AddComponent<NavMeshAgent>();
                g.AddComponent<Animator>();
                g.AddComponent<AnimalBehaviour>();
                g.AddComponent<LookBehaviour>();
            }
            bully.GetComponent<AnimalBehaviour>().isBully = true;
            npc.transform.position = new Vector3(1, 0, 1);
        });
        var data = Object.FindObjectOfType<Dialouges>().Game_Dialouges;
        // Touching the bully shows no Talk button; the second Touch with false ends the contact
        // before the neighbour is tried.
        LevelScene.Touch(P, bully);
        Assert.False(s.refs.Talk.activeSelf);
        LevelScene.Touch(P, bully, false);

        LevelScene.Touch(P, npc);
        Assert.True(s.refs.Talk.activeSelf && s.refs.HelpButton.activeSelf);
        s.Press(s.refs.Talk);
        // One step after Talk there is exactly one bubble, a greeting; its index n in Greetings
        // selects the matching positive reply.
        Engine.Step();
        var greet = Bubbles().Single();
        int n = data.Greetings.FindIndex(d => d.my_Dialouge == greet);
        Assert.True(n >= 0);
        var bubble = Object.FindObjectOfType<ChatPanel>();
        Assert.Equal(P.transform, bubble._object);
        Assert.Equal(P.transform.position, bubble.transform.parent.position);
        // After 3.1 s the greeting is replaced by a reply, either the positive reply at the same
        // index n or any negative reply, and the NPC looks at the player.
        Engine.Run(3.1f);
        var reply = Bubbles().Single();
        Assert.True(reply == data.Greet_Positive_Replies[n].my_Dialouge || data.Greet_Negative_Replies.Any(d => d.my_Dialouge == reply));
        Assert.Equal(P.transform, npc.GetComponent<LookBehaviour>().target);
        Engine.Run(5.1f);
        Assert.Empty(Bubbles());

        // Help hides its own button, shows the question bubble, and 3.1 s later shows the answer.
        s.Press(s.refs.HelpButton);
        Engine.Step();
        Assert.Equal(new[] { "Where are the snowballs?" }, Bubbles());
        Assert.False(s.refs.HelpButton.activeSelf);
        Engine.Run(3.1f);
        Assert.Equal(new[] { "Pick them up from the snow." }, Bubbles());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J08_TutorialsDialogBoxAndFadeThroughTheHouseDoor()
    {
        var task = LevelScene.TaskPrefab("FindTeddy");
        LevelScene.Obj("Teddy", task, "PickupItem").AddComponent<FindTask>();
        GameObject ants = null, outside = null, inside = null;
        var s = Level(1, new[] { task }, new[] { "Find it." }, x =>
        {
            // AntsPosition is the UseItem the player touches; it is kept separate from the Ants
            // object that carries AntInfestation.
            LevelScene.Obj("Ants").AddComponent<AntInfestation>();
            ants = LevelScene.Obj("AntsPosition", null, "UseItem");
            outside = LevelScene.Obj("MoveOutSide");
            inside = LevelScene.Obj("MoveInSide");
            // Inside is placed 20 units away so a teleport through the door is visible in the
            // player's position.
            inside.transform.position = new Vector3(0, 0, 20);
        });
        var t = s.tutorials;
        var box = t.Dialog.transform.GetChild(0).gameObject;
        Assert.True(t.Level2Tutorial.activeSelf);

        LevelScene.Touch(P, ants);
        Assert.True(t.UseButton.activeSelf);
        // Runs twice to show the Use prompt repeats: each press shows the dialog box with the same
        // message, and the box closes again within 3.1 s.
        for (int i = 0; i < 2; i++)
        {
            s.Press(s.refs.Use);
            Assert.False(t.UseButton.activeSelf);
            Assert.True(box.activeInHierarchy);
            Assert.Equal("Find the bug spray first.", t.Dialog_Text.text);
            Engine.Run(3.1f);
            Assert.False(box.activeInHierarchy);
        }

        var teddy = GameObject.Find("Teddy");
        LevelScene.Touch(P, teddy);
        Assert.True(t.PickUp.activeSelf);
        LevelScene.Touch(P, teddy, false);
        Assert.False(t.PickUp.activeSelf);
        LevelScene.Touch(P, ants, false);
        PickUpOrDrop(teddy);
        Assert.False(t.PickUp.activeSelf || t.Level2Tutorial.activeSelf);
        // PlayerTrigger is added only now, so the door objects move the player from this point on.
        P.AddComponent<PlayerTrigger>();
        // Entering through the outside door puts the player at the inside position behind a fully
        // opaque fade.
        LevelScene.Touch(P, outside);
        Assert.Equal(inside.transform.position, P.transform.position);
        Assert.True(s.refs.Fade.activeSelf);
        Assert.Equal(1f, s.refs.Fade.GetComponent<Image>().color.a);
        // Touching the inside door straight after arriving leaves the player where he is, while
        // the same touch 5.2 s later moves him to the outside position.
        LevelScene.Touch(P, inside);
        Assert.Equal(inside.transform.position, P.transform.position);
        Engine.Run(1.2f);
        Assert.False(s.refs.Fade.activeSelf);
        Assert.Equal(0f, s.refs.Fade.GetComponent<Image>().color.a);
        Engine.Run(4f);
        LevelScene.Touch(P, inside);
        Assert.Equal(outside.transform.position, P.transform.position);
        // FadeIne turns the fade overlay back on.
        s.refs.FadeIne();
        Assert.True(s.refs.Fade.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }
}
