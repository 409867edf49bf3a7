/*
 * Plays chore levels end to end through the GameTest helpers. Each test builds task prefabs from
 * bare objects that carry tags and task components, then plays the level past its intro. It then
 * acts as the player by touching, picking up, dropping and using objects by name. Along the way it
 * checks objectives, buttons, parents and animator triggers. The Engine.Run waits between groups
 * of actions give the next task time to spawn before its objects are looked up by name, as checked
 * for the plants task. Each test ends by waiting for the level-complete panel.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using S = LevelScene;

/// <summary>
/// Adds collider and drop-item builders to GameTest's object helpers.
/// </summary>
public abstract class ChoreTest : GameTest
{
    /// <summary>
    /// Returns the new collider so a caller can hand it on, as the fridge test does. Passing on =
    /// false leaves it disabled, so a test can check that a task turns it on, as happens with the
    /// meat.
    /// </summary>
    protected static BoxCollider Box(GameObject g, bool on = true) { var b = g.AddComponent<BoxCollider>(); b.enabled = on; return b; }
    /// <summary>
    /// Makes a DropTask item, tagged PickupItem unless told otherwise, with DropPosition set to at
    /// and an enabled collider. The paint bucket passes "Untagged", and touching it then shows no
    /// PickUp button.
    /// </summary>
    protected static DropTask Dropper(string name, GameObject root, Transform at, string tag = "PickupItem")
    {
        var d = Add<DropTask>(name, root, tag: tag);
        d.DropPosition = at;
        Box(d.gameObject);
        return d;
    }
    /// <summary>
    /// Reads activeSelf, not activeInHierarchy, so it reports the button's own flag even while a
    /// parent is hidden.
    /// </summary>
    protected bool Shown(GameObject button) { return button.activeSelf; }
}

public class ChoresTests : ChoreTest
{
    [Fact]
    public void J33_BabyFedCarriedToCribAndPutToSleep()
    {
        // The baby task holds a TV, a crib, the baby, the milk and a cradle. The TV's sound and
        // image are on at the start, and using the cradle turns both off.
        var t = S.TaskPrefab("BabyTask");
        var tv = Add<TvTask>("TV", t);
        tv.gameObject.AddComponent<AudioSource>();
        tv.TvImage = S.Obj("TvImage", tv.gameObject);
        var crib = S.Obj("Crib", t, "dropPlace");
        // The crib's collider starts disabled, yet the final drop onto it still succeeds without
        // the PickInHand event.
        Box(crib, false);
        var baby = Add<BabyBehavior>("Baby", t);
        baby.endTask = crib;
        baby.gameObject.AddComponent<Animator>();
        // The baby carries its own disabled DropTask aimed at CribPoint under the crib, so once it
        // is carried, dropping it on the crib puts it there.
        var bd = baby.gameObject.AddComponent<DropTask>();
        bd.DropPosition = S.Obj("CribPoint", crib).transform;
        bd.enabled = false;
        Box(baby.gameObject);
        Dropper("Milk", t, S.Obj("FeedPoint", t, "dropPlace").transform);
        Add<GetKidToSleepTask>("Cradle", t, tag: "UseItem").baby = baby.gameObject;
        Play(3, new[] { t }, new[] { "Calm", "Feed", "Carry", "Crib", "Sleep" });
        Assert.True(SingeltonBase<SoundManager>.Instance.loopedSource.isPlaying);
        Assert.True(F("TvImage").activeSelf);

        // Using the cradle takes TvImage out of the active objects, stops the looped sound, sets
        // the baby's toSleeping flag and moves the objective from Calm to Feed.
        Use("Cradle");
        Assert.False(F("TvImage") != null);
        Assert.False(SingeltonBase<SoundManager>.Instance.loopedSource.isPlaying);
        Assert.True(F("Baby").GetComponent<Animator>().GetBool("toSleeping"));
        Assert.Equal("Feed", Objective);

        // Before it is fed, touching the baby shows no PickUp. Dropping the milk at FeedPoint
        // gives the baby the PickupItem tag, and PickUp then shows.
        S.Touch(P, F("Baby"));
        Assert.False(Shown(scene.refs.PickUp));
        PickUpOrDrop("Milk");
        PickUpOrDrop("FeedPoint");
        Assert.True(Shown(scene.refs.PickUp));
        Assert.Equal("PickupItem", F("Baby").tag);
        // While carried, the baby is parented to the player's hand. Dropping it on the crib
        // reparents it to CribPoint, and the level completes within 12 s.
        PickUpOrDrop("Baby");
        Assert.Equal(P.GetComponent<HandPosition>().Hand, F("Baby").transform.parent);
        PickUpOrDrop("Crib", false);
        Assert.Equal("CribPoint", F("Baby").transform.parent.name);
        AssertLevelCompletes(12f);
    }

    [Fact]
    public void J34_PlacingThingsAcrossSevenTasks()
    {
        // Seven task prefabs, played in this order: decorate, plants, dustbin, socks, tidy, table,
        // fridge.
        var deco = S.TaskPrefab("Decorate");
        var pos = Add<DropPlaceTargets>("Positions", deco, tag: "dropPlace");
        Box(pos.gameObject);
        // Six inactive glow markers under Positions: glows[i - 1] becomes field glowi.
        var glows = Enumerable.Range(1, 6).Select(i => S.Obj("glow" + i, pos.gameObject, null, false)).ToArray();
        pos.glow1 = glows[0]; pos.glow2 = glows[1]; pos.glow3 = glows[2]; pos.glow4 = glows[3]; pos.glow5 = glows[4]; pos.glow6 = glows[5];
        // All six decorations drop at Positions, but only Deco1 starts with an enabled collider.
        // Dropping Deco1 enables Deco2's.
        for (int i = 1; i <= 6; i++) Dropper("Deco" + i, deco, pos.transform).GetComponent<BoxCollider>().enabled = i == 1;
        var plants = S.TaskPrefab("Plants");
        Add<DropPlantTask>("Garden", plants);
        Dropper("Plant", plants, Box(S.Obj("Pot1", plants, "dropPlace")).transform);
        Dropper("Plant2", plants, Box(S.Obj("Pot2", plants, "dropPlace")).transform);
        var bin = S.TaskPrefab("Dustbin");
        var dustbin = Add<DustbinTask>("Bin", bin, tag: "dropPlace");
        for (int i = 0; i < 6; i++) Dropper("paper" + i, bin, dustbin.transform);
        var socks = S.TaskPrefab("Socks");
        var dad = Add<SocksTask>("Dad", socks, tag: "dropPlace");
        dad.gameObject.AddComponent<Animator>();
        Dropper("Socks", socks, dad.transform);
        var tidy = S.TaskPrefab("Tidy");
        var chips = Add<ChipsPlace>("Shelf", tidy, tag: "dropPlace");
        var bags = Add<BagBookBallDrop>("Cupboard", tidy, tag: "dropPlace");
        // The shelf and the cupboard refer to each other. The test interleaves their items, and
        // the tidy task is still present after four of the five.
        chips.bDrop = bags; bags.chips = chips;
        foreach (var n in new[] { "Crisps_C", "Crisps_D" }) Dropper(n, tidy, chips.transform);
        foreach (var n in new[] { "bag", "book", "ball" }) Dropper(n, tidy, bags.transform);
        var table = S.TaskPrefab("Table");
        // The table task is given spoonForks = 2 for its spoon and fork. F2 finds Dining again by
        // name, because Add's result was used only to set that count.
        Add<MakeTableTask>("Dining", table, tag: "dropPlace").spoonForks = 2;
        foreach (var n in new[] { "spoon", "fork" }) Dropper(n, table, F2(table, "Dining"));
        var fridge = S.TaskPrefab("Fridge");
        var door = Add<FridgeTask>("FridgeDoor", fridge, tag: "OpenItem");
        door.gameObject.AddComponent<OpenBehaviour>();
        var meat = Add<FindTask>("Meat", fridge, tag: "PickupItem");
        // The meat's disabled collider is handed to the fridge task, and 1.2 s after the door is
        // touched it is enabled.
        door.MeatColliderActive = Box(meat.gameObject, false);
        // Objectives are given only for the decorate task's six steps. The objective already reads
        // D2 once Deco1 is picked up.
        Play(12, new[] { deco, plants, bin, socks, tidy, table, fridge }, new[] { "Deco", "D2", "D3", "D4", "D5", "D6" });

        // With empty hands, touching the drop place shows no PickUp. Dropping Deco1 at Positions
        // takes glow1 out of the active objects.
        S.Touch(P, F("Positions"));
        Assert.False(Shown(scene.refs.PickUp));
        PickUpOrDrop("Deco1");
        Assert.True(F("glow1").activeSelf);
        Assert.Equal("D2", Objective);
        PickUpOrDrop("Positions");
        Assert.Null(F("glow1"));
        Assert.True(F("Deco2").GetComponent<BoxCollider>().enabled);
        // Deco2 to Deco6 go through the same pick-and-drop pair. After the sixth the player stays
        // busy, and 10 s later the plants task is present.
        for (int i = 2; i <= 6; i++) { PickUpOrDrop("Deco" + i); PickUpOrDrop("Positions"); }
        Assert.Equal("Positions", F("Deco6").transform.parent.name);
        Assert.True(P.GetComponent<PlayerController>().isBusy);
        Engine.Run(10f);
        Assert.NotNull(F("Plants(Clone)"));

        PickUpOrDrop("Plant"); PickUpOrDrop("Pot1");
        PickUpOrDrop("Plant2"); PickUpOrDrop("Pot2");
        Engine.Run(12f);
        // Each paper is picked up and dropped in the bin, and after its drop the last paper is no
        // longer among the active objects.
        for (int i = 0; i < 6; i++) { PickUpOrDrop("paper" + i); PickUpOrDrop("Bin"); }
        Assert.Null(F("paper5"));
        Engine.Run(12f);
        // Handing the socks to Dad sets his pickBottle trigger and shows the "Thanks Honey!"
        // dialog.
        PickUpOrDrop("Socks"); PickUpOrDrop("Dad");
        Assert.True(F("Dad").GetComponent<Animator>().IsTriggerSet("pickBottle"));
        Assert.Equal("Thanks Honey!", Dialog);
        Engine.Run(11f);
        // Crisps go to the shelf and everything else to the cupboard. With the ball still out, the
        // tidy task has not ended.
        foreach (var n in new[] { "Crisps_C", "bag", "Crisps_D", "book" }) { PickUpOrDrop(n); PickUpOrDrop(n.StartsWith("Crisps") ? "Shelf" : "Cupboard"); }
        Assert.NotNull(F("Tidy(Clone)"));
        PickUpOrDrop("ball"); PickUpOrDrop("Cupboard");
        Engine.Run(11f);
        PickUpOrDrop("spoon"); PickUpOrDrop("Dining");
        PickUpOrDrop("fork"); PickUpOrDrop("Dining");
        Engine.Run(11f);
        // Nothing is pressed at the fridge door: after a touch and 1.2 s the meat can be picked
        // up, and picking it ends the level.
        S.Touch(P, F("FridgeDoor"));
        Engine.Run(1.2f);
        Assert.True(F("Meat").GetComponent<BoxCollider>().enabled);
        PickUpOrDrop("Meat");
        AssertLevelCompletes(12f);
    }
    /// <summary>
    /// Transform.Find looks up a direct child by name, inactive ones included. Here it returns
    /// Dining under the table prefab.
    /// </summary>
    static Transform F2(GameObject root, string name) { return root.transform.Find(name); }

    [Fact]
    public void J36_GrandpaUnlocksPianoPlayedUntilMusicStops()
    {
        // Grandpa holds the piano. Until the player has touched Grandpa, touching the piano shows
        // no Use button.
        var t = S.TaskPrefab("Piano");
        var piano = Add<PlaySequence>("Piano", t, tag: "UseItem");
        piano.gameObject.AddComponent<PlayPiano>();
        piano.gameObject.AddComponent<AudioSource>();
        Box(piano.gameObject);
        Add<AngryYoungMan>("Grandpa", t).piano = piano;
        Play(21, new[] { t }, new[] { "Grandpa", "Piano", "Done" });

        S.Touch(P, F("Piano"));
        Assert.False(Shown(scene.refs.Use));
        // Touching Grandpa shows his angry line and moves the objective to Piano. The dialog box
        // is hidden again within 2.5 s.
        S.Touch(P, F("Grandpa"));
        Assert.Equal("I'm very angry...!!!  >:( ", Dialog);
        Assert.Equal("Piano", Objective);
        Engine.Run(2.5f);
        Assert.Null(Dialog);
        // Playing starts the piano's AudioSource, keeps the player busy and hides Use. The
        // StopMusic message, sent by name to the player's components, stops the sound and moves
        // the objective to Done.
        Use("Piano");
        Assert.True(F("Piano").GetComponent<AudioSource>().isPlaying);
        Assert.True(P.GetComponent<PlayerController>().isBusy);
        Assert.False(Shown(scene.refs.Use));
        P.SendMessage("StopMusic");
        Assert.False(F("Piano").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Done", Objective);
        AssertLevelCompletes(12f);
    }

    [Fact]
    public void J37_PaintTheWallTwiceThenPasteThePoster()
    {
        // A paint task, then a poster task. The bucket starts untagged with its collider off, the
        // brush and the wall start with their colliders off, and the wall's material starts fully
        // transparent.
        var t = S.TaskPrefab("Paint");
        var paint = Add<PaintTask>("PaintShelf", t, tag: "UseItem");
        Box(paint.gameObject);
        var bucket = Dropper("PaintBucketGreen", t, Box(S.Obj("BucketPlace", t, "dropPlace")).transform, "Untagged");
        bucket.GetComponent<BoxCollider>().enabled = false;
        paint.bucket = bucket.gameObject;
        Box(Add<PaintBrushBehavior>("PaintBrush", t).gameObject, false);
        var wall = Add<WallBehavior>("Wall", t, tag: "UseItem");
        Box(wall.gameObject, false);
        wall.gameObject.AddComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
        // The player is moved to this spot while painting. The test checks it as the player's
        // local position.
        S.Obj("PlayerStandingPosition", t).transform.localPosition = new Vector3(2, 0, 3);
        var post = S.TaskPrefab("Poster");
        Box(S.Obj("Poster", post, "PickupItem"));
        Add<PostTask>("PosterSpot", post, tag: "UseItem");
        Play(21, new[] { t, post }, new[] { "Shelf", "Bucket", "Carry", "Brush", "Paint", "Again", "Paste", "End" });

        // The bucket offers no PickUp before the shelf is used, and using the shelf moves the
        // objective to Bucket.
        S.Touch(P, F("PaintBucketGreen"));
        Assert.False(Shown(scene.refs.PickUp));
        Use("PaintShelf");
        Assert.Equal("Bucket", Objective);
        // Dropping the bucket at BucketPlace, without the PickInHand event, gives the brush the
        // PickupItem tag.
        PickUpOrDrop("PaintBucketGreen");
        PickUpOrDrop("BucketPlace", false);
        Assert.Equal("PickupItem", F("PaintBrush").tag);
        PickUpOrDrop("PaintBrush");
        Assert.True(Shown(scene.refs.Use));
        // Painting moves the player to (2, 0, 3) and sets the paint trigger. After 6.5 s the
        // objective is Again and the wall's alpha has risen from 0 to above 0.1.
        Use("Wall");
        Assert.Equal(new Vector3(2, 0, 3), P.transform.localPosition);
        Assert.True(P.GetComponent<Animator>().IsTriggerSet("paint"));
        Engine.Run(6.5f);
        Assert.Equal("Again", Objective);
        Assert.True(F("Wall").GetComponent<Renderer>().material.color.a > 0.1f);
        Assert.True(Shown(scene.refs.Use));
        // The second coat is started by pressing Use directly. When it ends the player is no
        // longer busy, and 10 s later the poster can be picked up.
        scene.Press(scene.refs.Use);
        Engine.Run(6.5f);
        Assert.False(P.GetComponent<PlayerController>().isBusy);
        Engine.Run(10f);

        PickUpOrDrop("Poster");
        Assert.Equal("Paste", Objective);
        Use("PosterSpot");
        Assert.True(P.GetComponent<Animator>().IsTriggerSet("poster"));
        // These messages reach the player's components by name. Afterwards the poster hangs under
        // PosterSpot, the hand is empty, and the objective reaches End within 2.5 s.
        P.SendMessage("StickPoster");
        P.SendMessage("EndPoster");
        Assert.Equal("PosterSpot", F("Poster").transform.parent.name);
        Assert.False(P.GetComponent<HandPosition>().Grabed);
        Engine.Run(2.5f);
        Assert.Equal("End", Objective);
        AssertLevelCompletes(12f);
    }
}
