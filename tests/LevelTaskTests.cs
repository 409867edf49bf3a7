/*
 * Plays multi-step levels end to end: cleaning with a mower and a vacuum, hiding Mom's book and
 * dropping Dad's TV antenna, an ordered fix-the-tap sequence, and the bus, police and driving-test
 * chain. Static builders assemble each task prefab from GameTest helpers such as Add and O. The
 * same builders are reused after Engine.Reset for a second, shorter scenario in the same test.
 * Because levels spawn clones of the prefabs, objects are looked up again by name with
 * GameObject.Find before their scene state is checked.
 */
using UnityEngine;
using Xunit;
using S = LevelScene;

public class LevelTaskTests : GameTest
{
    [Fact]
    public void J21_JunkDirtAndGrassCleaned()
    {
        var t = S.TaskPrefab("Clean");
        // The counter is given junk = 4; the junk pile, dirt patch and two grass patches are
        // placed at separate numeric offsets.
        Add<Level11aClean>("Counter", t).junk = 4;
        Add<JunkPile>("Junk", t, 2);
        Add<CleanTask>("Dirt", t, 3).dirt = true;
        for (int i = 1; i <= 2; i++) Add<CleanTask>("Grass" + i, t, 5 + i).grass = true;
        var mower = Add<LawnMowerTask>("LawnMower", t, 5, tag: "UseItem");
        mower.gameObject.AddComponent<AudioSource>();
        // Leaves and Smoke start inactive so the test can see the mower switch them on and off.
        mower.Leaves = O("Leaves", mower.gameObject, active: false);
        mower.Smoke = O("Smoke", mower.gameObject, active: false);
        // The vacuum's only child is the inactive Air effect, which is later reached with
        // GetChild(0).
        O("Air", O("vacuum", t, 1, tag: "PickupItem"), active: false);
        var s = Level(11, new[] { t }, new[] { "Clean up." }, x => SetObjectives(x, 11, "Mow", "Mowing", "Vacuum", "Done"));
        var p = P;

        // Without a tool in hand, touching either the dirt or the junk shows the same prompt, and
        // leaving clears it.
        S.Touch(p, GameObject.Find("Dirt"));
        Assert.Equal("clean this dirt patch", Dialog);
        S.Touch(p, GameObject.Find("Dirt"), false);
        Assert.Null(Dialog);
        S.Touch(p, GameObject.Find("Junk"));
        Assert.Equal("clean this dirt patch", Dialog);
        S.Touch(p, GameObject.Find("Junk"), false);

        // After two uses and 1.1 s the mower is parented to the player, is smoking and playing
        // audio, and the objective reads "Mowing".
        Use("LawnMower");
        Use("LawnMower");
        // The mower is found again because the earlier reference points to the prefab's component,
        // not the spawned clone.
        mower = GameObject.Find("LawnMower").GetComponent<LawnMowerTask>();
        Assert.True(mower.Smoke.activeSelf);
        Assert.True(mower.GetComponent<AudioSource>().isPlaying);
        Engine.Run(1.1f);
        Assert.Equal(p.transform, mower.transform.parent);
        Assert.Equal("Mowing", Objective);
        // Each grass patch touched by the mower shows leaves for under 0.6 s and is destroyed; a
        // grasscut clone is left in the scene.
        for (int i = 1; i <= 2; i++)
        {
            S.Touch(mower.gameObject, GameObject.Find("Grass" + i));
            Assert.True(mower.Leaves.activeSelf);
            Engine.Run(0.6f);
            Assert.False(mower.Leaves.activeSelf);
            Assert.Null(GameObject.Find("Grass" + i));
        }
        Assert.NotNull(GameObject.Find("grasscut(Clone)"));
        // The mower touches Dirt, but Dirt is still found by the vacuum loop below, so mowing does
        // not remove it; pressing Use drops the mower and stops the smoke.
        S.Touch(mower.gameObject, GameObject.Find("Dirt"));
        s.Press(s.refs.Use);
        Assert.Null(mower.transform.parent);
        Assert.False(mower.Smoke.activeSelf);

        PickUpOrDrop("vacuum");
        Assert.Equal("Vacuum", Objective);
        var air = GameObject.Find("vacuum").transform.GetChild(0).gameObject;
        // Each vacuumed target turns the air on and marks the player busy, and is gone with the
        // air off within 1.7 s.
        foreach (var name in new[] { "Junk", "Dirt" })
        {
            S.Touch(p, GameObject.Find(name));
            Assert.True(air.activeSelf);
            Assert.True(p.GetComponent<PlayerController>().isBusy);
            Engine.Run(1.7f);
            Assert.Null(GameObject.Find(name));
            Assert.False(air.activeSelf);
        }
        Assert.False(s.completePanel.activeSelf);
        AssertLevelCompletes(6.5f);
    }

    /// <summary>
    /// Builds Mom's book task. Mom is a UseItem whose collider starts disabled, and the book starts
    /// hidden with a DropTask aimed at Hide (offset -3). The prefab is returned so the second
    /// scenario can reuse it.
    /// </summary>
    static GameObject Book()
    {
        var t = S.TaskPrefab("Book");
        var m = Add<Level12aManager>("Manager", t);
        m.Mom = Add<Animator>("MOM", t, 4, tag: "UseItem");
        m.Mom.gameObject.AddComponent<BoxCollider>().enabled = false;
        m.bookInHand = O("BookInHand", m.Mom.gameObject);
        var hide = O("Hide", t, -3, tag: "dropPlace");
        m.book = O("book", t, 3, tag: "PickupItem", active: false);
        m.book.AddComponent<DropTask>().DropPosition = hide.transform;
        return t;
    }

    [Fact]
    public void J22_MomsBookHiddenAndTvAntennaDropped()
    {
        var tv = S.TaskPrefab("Antenna");
        var m = Add<Level12bManager>("Manager", tv);
        m.TV = O("TV", tv);
        m.Dad = Add<Animator>("DAD", tv, tag: "UseItem");
        m.Antenna = Add<Animator>("Antenna", tv, 2, tag: "UseItem");
        m.Antenna.enabled = false;
        m.Antenna.gameObject.AddComponent<BoxCollider>();
        var s = Level(12, new[] { Book(), tv }, new[] { "Get Mom out.", "Get Dad out." }, x => SetObjectives(x, 12, "Hide the book", "Get Dad", "Done"));
        // The Level12aManager is taken from the object named "Manager" to reach its book and Mom
        // fields.
        var a = GameObject.Find("Manager").GetComponent<Level12aManager>();
        // The test waits for the book to appear; the directional arrow then points at it.
        RunUntil(() => a.book.activeInHierarchy);
        Assert.Equal(a.book.transform, s.arrow.GetComponent<DirectionalArrowController>().target);
        Assert.False(a.bookInHand.activeSelf);
        // Picking up the book, touching Hide and dropping it parents the book there and enables
        // Mom's collider so she can be used.
        PickUpOrDrop("book");
        S.Touch(P, GameObject.Find("Hide"));
        PickUpOrDrop("book");
        Assert.Equal(GameObject.Find("Hide").transform, a.book.transform.parent);
        Assert.True(a.Mom.GetComponent<BoxCollider>().enabled);
        Use(a.Mom.gameObject);
        Assert.Equal("Hey Mom, let's go out and play...", Dialog);
        Engine.Run(2.1f);
        Assert.Equal("Oh alright, Let's go... ", Dialog);
        Engine.Run(2f);
        Assert.Null(Dialog);
        // About 9 s after Mom's exchange the Antenna task clone exists, while the objective still
        // reads "Hide the book".
        Engine.Run(5.1f);
        Assert.NotNull(GameObject.Find("Antenna(Clone)"));
        Assert.Equal("Hide the book", Objective);
        Engine.Run(4f);

        // Dad first refuses, and the player is not left busy afterwards.
        Use("DAD");
        Assert.Equal("Hey Dad, let's go out and play...", Dialog);
        Engine.Run(2.1f);
        Assert.Equal("Not now! Can't you see I'm watching TV. ", Dialog);
        Assert.False(P.GetComponent<PlayerController>().isBusy);
        // Using the antenna removes the TV, starts the antenna animator, disables its collider and
        // moves the objective to "Get Dad".
        Use("Antenna");
        Assert.Null(GameObject.Find("TV"));
        Assert.True(GameObject.Find("Antenna").GetComponent<Animator>().enabled);
        Assert.False(GameObject.Find("Antenna").GetComponent<BoxCollider>().enabled);
        Assert.Equal("Get Dad", Objective);
        Engine.Run(2.1f);
        Use("DAD");
        Engine.Run(2.1f);
        Assert.Equal("Alright, let's go...", Dialog);
        Assert.False(s.completePanel.activeSelf);
        AssertLevelCompletes(8f);

        // Second scenario: a Book-only level where the book is taken while Mom is awake; S.Get
        // reads her isSleeping field by name.
        Engine.Reset();
        s = Level(12, new[] { Book() }, new[] { "Get Mom out." });
        a = GameObject.Find("Manager").GetComponent<Level12aManager>();
        RunUntil(() => a.book.activeInHierarchy && !S.Get<bool>(a, "isSleeping"));
        PickUpOrDrop("book");
        Assert.Equal("Hey, where are you taking my book? ", Dialog);
        // Mom's complaint is followed by the fail panel within 8.1 s.
        Engine.Run(8.1f);
        Assert.True(s.failPanel.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J23_Level13ItemsPickedUsedAndDroppedInOrder()
    {
        var t = S.TaskPrefab("Fix");
        // Steps must be done in the order Toolbox, Tap, Toolbox; the arrow advances through
        // targets T1 and T2 as each step is completed.
        Add<Level13Manager>("Manager", t).steps = new[] { "Toolbox", "Tap", "Toolbox" };
        var place = O("Shelf", t, 2, tag: "dropPlace");
        O("Toolbox", t, 1, tag: "PickupItem").AddComponent<DropTask>().DropPosition = place.transform;
        O("Tap", t, 3, tag: "UseItem");
        var s = Level(13, new[] { t }, new[] { "Fix the tap." }, x => x.targets.targets = new[] { S.Obj("T1").transform, S.Obj("T2").transform });
        var arrow = s.arrow.GetComponent<DirectionalArrowController>();
        // Using the Tap first is out of order, so the arrow gets no target.
        Use("Tap");
        S.Touch(P, GameObject.Find("Tap"), false);
        Assert.Null(arrow.target);
        PickUpOrDrop("Toolbox");
        Assert.Equal("T1", arrow.target.name);
        Use("Tap");
        Assert.Equal("T2", arrow.target.name);
        // The shelf is found again so the parent check compares against the spawned clone, not the
        // prefab child.
        place = GameObject.Find("Shelf");
        S.Touch(P, place);
        PickUpOrDrop("Toolbox");
        Assert.Equal(place.transform, GameObject.Find("Toolbox").transform.parent);
        Assert.False(s.completePanel.activeSelf);
        AssertLevelCompletes(6.1f);
    }

    static Level18Manager L18(GameObject t) { return Add<Level18Manager>("Manager", t); }

    /// <summary>
    /// Builds a bus task: an inactive bus at offset 10 whose waypoints are its stop and a point at
    /// -30. NpcMom is either placed inside the bus (local 0) or beside it in the task (z 4), and
    /// walks at speed 2 along a single Path point. The isMomInBus, enableBusAtStart and showDialog
    /// flags all take the value of momInBus.
    /// </summary>
    static void Bus(GameObject t, Level18Manager m, bool momInBus)
    {
        var bus = Add<BusController>("Bus", t, 10);
        bus.gameObject.SetActive(false);
        bus.stopPoint = O("Stop", t).transform;
        bus.wayPoints = new[] { bus.stopPoint, O("Away", t, -30).transform };
        m.bus = bus.gameObject;
        m.NpcMom = O("NpcMom", momInBus ? bus.gameObject : t, active: false);
        m.NpcMom.transform.localPosition = new Vector3(0, 0, momInBus ? 0 : 4);
        m.NpcMom.AddComponent<Animator>();
        var walk = m.NpcMom.AddComponent<MoveAtPath>();
        walk.speed = 2;
        walk.path = new[] { O("Path", t, momInBus ? -2 : 0).transform };
        // Hide at offset 50 is where the player is asserted to be (x = 50) after the camera
        // switch.
        m.lookatCam = O("LookCam", t, active: false).AddComponent<UnityStandardAssets.Cameras.LookatTarget>();
        m.HidePosition = O("Hide", t, 50).transform;
        m.isMomInBus = m.enableBusAtStart = m.showDialog = momInBus;
    }

    /// <summary>
    /// Builds the driving task. The car's one axle uses the same WheelInfo for both wheels, with a
    /// motor torque of 100. startDriveDirection is -1, and the RoadCone and RoadM_Stop markers are
    /// placed in the task.
    /// </summary>
    static GameObject Drive()
    {
        var t = S.TaskPrefab("Drive");
        var m = L18(t);
        m.showCarUI = true;
        m.startDriveDirection = -1;
        m.CarUI_Prefab = Engine.Prefab(new GameObject("CarUI"));
        m.CarUI_Prefab.AddComponent<CarDriveUI>();
        var car = S.Obj("Car", t);
        car.AddComponent<Rigidbody>().isKinematic = true;
        var c = car.AddComponent<CarController>();
        c.COM = O("COM", car).transform;
        c.maxMotorTorque = 100;
        WheelInfo w = new WheelInfo { collider = Add<WheelCollider>("Wheel", car), mesh = O("Mesh", car).transform };
        c.axleInfos = new System.Collections.Generic.List<AxleInfo> { new AxleInfo { leftWheel = w, rightWheel = w, motor = true } };
        O("RoadCone", t);
        O("RoadM_Stop", t);
        return t;
    }

    /// <summary>
    /// Waits up to 400 steps for the car UI, drives forward, optionally hits the cone, then stops
    /// at the road marker. Returns whether the level was won.
    /// </summary>
    static bool Drive(S s, bool cone)
    {
        for (int i = 0; i < 400 && !GameObject.Find("CarUI(Clone)"); i++) Engine.Step();
        UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxis("Vertical", 1);
        Engine.Run(0.1f);
        var car = GameObject.Find("Car");
        // The vertical axis of 1 times maxMotorTorque 100 times startDriveDirection -1 gives the
        // expected -100.
        Assert.Equal(-100f, car.GetComponentInChildren<WheelCollider>().motorTorque);
        if (cone) S.Touch(car, GameObject.Find("RoadCone"));
        S.Touch(car, GameObject.Find("RoadM_Stop"));
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);
        Engine.Run(4.1f);
        Assert.Null(GameObject.Find("CarUI(Clone)"));
        Assert.Empty(Engine.Exceptions);
        // After stopping, exactly one of the complete and fail panels is shown.
        Assert.NotEqual(s.completePanel.activeSelf, s.failPanel.activeSelf);
        Engine.Run(3f);
        // No Next task clone appears, including in the second scenario, which lists Next after
        // Drive.
        Assert.Null(GameObject.Find("Next(Clone)"));
        return s.completePanel.activeSelf;
    }

    [Fact]
    public void J24_BusStopPoliceAndDrivingTest()
    {
        var police = S.TaskPrefab("Police");
        L18(police);
        O("Police", police, 2, tag: "UseItem");
        var stop = S.TaskPrefab("BusStop");
        Bus(stop, L18(stop), false);
        O("SwitchCam", stop, 3);
        var office = S.TaskPrefab("Office");
        Bus(office, L18(office), true);
        var s = Level(18, new[] { police, stop, office, Drive() }, new[] { "Police.", "Bus.", "Office.", "Drive." }, x => x.refs.gameObject.AddComponent<MenuManager>());
        Use("Police");
        RunUntil(() => GameObject.Find("BusStop(Clone)"));
        Engine.Run(4f);
        // The SwitchCam trigger hides the refs UI, disables player control, moves the player to
        // Hide and activates the look-at camera.
        S.Touch(P, GameObject.Find("SwitchCam"));
        Assert.False(s.refs.gameObject.activeSelf);
        Assert.False(P.GetComponent<PlayerController>().enabled);
        Assert.Equal(50f, P.transform.position.x, 2);
        Assert.True(GameObject.Find("LookCam").activeSelf);
        var mom = GameObject.Find("NpcMom");
        // Once Mom is parented to the bus, one more second takes her past x = -1 as the bus heads
        // toward the Away waypoint.
        RunUntil(() => mom.transform.parent.name == "Bus");
        Engine.Run(1f);
        Assert.True(mom.transform.position.x < -1);
        RunUntil(() => GameObject.Find("Office(Clone)"));
        // In the office, by the time the question line appears NpcMom is parented under an object
        // named Manager.
        RunUntil(() => Dialog == "How can I get driving licence?");
        Assert.Equal("Manager", GameObject.Find("NpcMom").transform.parent.name);
        Engine.Run(3.6f);
        Assert.Equal("You need to prove your driving skills.", Dialog);
        Engine.Run(3f);
        Assert.Null(Dialog);
        Assert.True(Drive(s, false));

        Engine.Reset();
        s = Level(18, new[] { Drive(), S.TaskPrefab("Next") }, new[] { "Drive.", "Next." });
        // The same drive with the cone hit ends in failure.
        Assert.False(Drive(s, true));
    }
}
