using UnityEngine;
using Xunit;
using S = LevelScene;

public class LevelTaskTests : GameTest
{
    [Fact]
    public void J21_JunkDirtAndGrassCleaned()
    {
        var t = S.TaskPrefab("Clean");
        T4.C<Level11aClean>("Counter", t).junk = 4;
        T4.C<JunkPile>("Junk", t, null, 2);
        T4.C<CleanTask>("Dirt", t, null, 3).dirt = true;
        for (int i = 1; i <= 2; i++) T4.C<CleanTask>("Grass" + i, t, null, 5 + i).grass = true;
        var mower = T4.C<LawnMowerTask>("LawnMower", t, "UseItem", 5);
        mower.gameObject.AddComponent<AudioSource>();
        mower.Leaves = T4.O("Leaves", mower.gameObject, null, false);
        mower.Smoke = T4.O("Smoke", mower.gameObject, null, false);
        T4.O("Air", T4.O("vacuum", t, "PickupItem", true, 1), null, false);
        var s = Level(11, new[] { t }, new[] { "Clean up." }, x => T4.Objectives(x, 11, "Mow", "Mowing", "Vacuum", "Done"));
        var p = T4.P;

        S.Touch(p, GameObject.Find("Dirt"));
        Assert.Equal("clean this dirt patch", T4.Dialog(s));
        S.Touch(p, GameObject.Find("Dirt"), false);
        Assert.Null(T4.Dialog(s));
        S.Touch(p, GameObject.Find("Junk"));
        Assert.Equal("clean this dirt patch", T4.Dialog(s));
        S.Touch(p, GameObject.Find("Junk"), false);

        T4.Use(s, GameObject.Find("LawnMower"));
        mower = GameObject.Find("LawnMower").GetComponent<LawnMowerTask>();
        Assert.True(mower.Smoke.activeSelf);
        Assert.True(mower.GetComponent<AudioSource>().isPlaying);
        Engine.Run(1.1f);
        Assert.Equal(p.transform, mower.transform.parent);
        Assert.Equal("Mowing", T4.Objective(s));
        for (int i = 1; i <= 2; i++)
        {
            S.Touch(mower.gameObject, GameObject.Find("Grass" + i));
            Assert.True(mower.Leaves.activeSelf);
            Engine.Run(0.6f);
            Assert.False(mower.Leaves.activeSelf);
            Assert.Null(GameObject.Find("Grass" + i));
        }
        Assert.NotNull(GameObject.Find("grasscut(Clone)"));
        S.Touch(mower.gameObject, GameObject.Find("Dirt"));
        s.Press(s.refs.Use);
        Assert.Null(mower.transform.parent);
        Assert.False(mower.Smoke.activeSelf);

        T4.Pick(s, "vacuum");
        Assert.Equal("Vacuum", T4.Objective(s));
        var air = GameObject.Find("vacuum").transform.GetChild(0).gameObject;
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
        Engine.Run(6.5f);
        Assert.True(s.completePanel.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    static GameObject Book()
    {
        var t = S.TaskPrefab("Book");
        var m = T4.C<Level12aManager>("Manager", t);
        m.Mom = T4.C<Animator>("MOM", t, "UseItem", 4);
        m.Mom.gameObject.AddComponent<BoxCollider>().enabled = false;
        m.bookInHand = T4.O("BookInHand", m.Mom.gameObject);
        var hide = T4.O("Hide", t, "dropPlace", true, -3);
        m.book = T4.O("book", t, "PickupItem", false, 3);
        m.book.AddComponent<DropTask>().DropPosition = hide.transform;
        return t;
    }

    static void Until(System.Func<bool> f)
    {
        for (int i = 0; i < 1000 && !f(); i++) Engine.Step();
        Assert.True(f());
    }

    [Fact]
    public void J22_MomsBookHiddenAndTvAntennaDropped()
    {
        var tv = S.TaskPrefab("Antenna");
        var m = T4.C<Level12bManager>("Manager", tv);
        m.TV = T4.O("TV", tv);
        m.Dad = T4.C<Animator>("Dad", tv);
        T4.O("DAD", m.Dad.gameObject, "UseItem");
        m.Antenna = T4.C<Animator>("Antenna", tv, "UseItem", 2);
        m.Antenna.enabled = false;
        m.Antenna.gameObject.AddComponent<BoxCollider>();
        var s = Level(12, new[] { Book(), tv }, new[] { "Get Mom out.", "Get Dad out." }, x => T4.Objectives(x, 12, "Hide the book", "Get Dad", "Done"));
        var a = GameObject.Find("Manager").GetComponent<Level12aManager>();
        Until(() => a.book.activeInHierarchy);
        Assert.False(a.bookInHand.activeSelf);
        T4.Pick(s, "book");
        S.Touch(T4.P, GameObject.Find("Hide"));
        T4.Pick(s, "book");
        Assert.Equal(GameObject.Find("Hide").transform, a.book.transform.parent);
        Assert.True(a.Mom.GetComponent<BoxCollider>().enabled);
        T4.Use(s, a.Mom.gameObject);
        Assert.Equal("Hey Mom, let's go out and play...", T4.Dialog(s));
        Engine.Run(2.1f);
        Assert.Equal("Oh alright, Let's go... ", T4.Dialog(s));
        Engine.Run(2f);
        Assert.Null(T4.Dialog(s));
        Engine.Run(5.1f);
        Assert.NotNull(GameObject.Find("Antenna(Clone)"));
        Assert.Equal("Hide the book", T4.Objective(s));
        Engine.Run(4f);

        T4.Use(s, GameObject.Find("DAD"));
        Assert.Equal("Hey Dad, let's go out and play...", T4.Dialog(s));
        Engine.Run(2.1f);
        Assert.Equal("Not now! Can't you see I'm watching TV. ", T4.Dialog(s));
        Assert.False(T4.P.GetComponent<PlayerController>().isBusy);
        T4.Use(s, GameObject.Find("Antenna"));
        Assert.Null(GameObject.Find("TV"));
        Assert.True(GameObject.Find("Antenna").GetComponent<Animator>().enabled);
        Assert.False(GameObject.Find("Antenna").GetComponent<BoxCollider>().enabled);
        Assert.Equal("Get Dad", T4.Objective(s));
        Engine.Run(2.1f);
        T4.Use(s, GameObject.Find("DAD"));
        Engine.Run(2.1f);
        Assert.Equal("Alright, let's go...", T4.Dialog(s));
        Assert.False(s.completePanel.activeSelf);
        Engine.Run(8f);
        Assert.True(s.completePanel.activeSelf);
        Assert.Empty(Engine.Exceptions);

        Engine.Reset();
        s = Level(12, new[] { Book() }, new[] { "Get Mom out." });
        a = GameObject.Find("Manager").GetComponent<Level12aManager>();
        Until(() => a.book.activeInHierarchy && !S.Get<bool>(a, "isSleeping"));
        T4.Pick(s, "book");
        Assert.Equal("Hey, where are you taking my book? ", T4.Dialog(s));
        Engine.Run(8.1f);
        Assert.True(s.failPanel.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J23_Level13ItemsPickedUsedAndDroppedInOrder()
    {
        var t = S.TaskPrefab("Fix");
        T4.C<Level13Manager>("Manager", t).steps = new[] { "Toolbox", "Tap", "Toolbox" };
        var place = T4.O("Shelf", t, "dropPlace", true, 2);
        T4.O("Toolbox", t, "PickupItem", true, 1).AddComponent<DropTask>().DropPosition = place.transform;
        T4.O("Tap", t, "UseItem", true, 3);
        var s = Level(13, new[] { t }, new[] { "Fix the tap." }, x => x.targets.targets = new[] { S.Obj("T1").transform, S.Obj("T2").transform });
        var arrow = s.arrow.GetComponent<DirectionalArrowController>();
        T4.Use(s, GameObject.Find("Tap"));
        S.Touch(T4.P, GameObject.Find("Tap"), false);
        Assert.Null(arrow.target);
        T4.Pick(s, "Toolbox");
        Assert.Equal("T1", arrow.target.name);
        T4.Use(s, GameObject.Find("Tap"));
        Assert.Equal("T2", arrow.target.name);
        place = GameObject.Find("Shelf");
        S.Touch(T4.P, place);
        T4.Pick(s, "Toolbox");
        Assert.Equal(place.transform, GameObject.Find("Toolbox").transform.parent);
        Assert.False(s.completePanel.activeSelf);
        Engine.Run(6.1f);
        Assert.True(s.completePanel.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    static Level18Manager L18(GameObject t) { return T4.C<Level18Manager>("Manager", t); }

    static void Bus(GameObject t, Level18Manager m, bool momInBus)
    {
        var bus = T4.C<BusController>("Bus", t, null, 10);
        bus.gameObject.SetActive(false);
        bus.stopPoint = T4.O("Stop", t).transform;
        bus.wayPoints = new[] { bus.stopPoint, T4.O("Away", t, null, true, -30).transform };
        m.bus = bus.gameObject;
        m.NpcMom = T4.O("NpcMom", momInBus ? bus.gameObject : t, null, false);
        m.NpcMom.transform.localPosition = new Vector3(0, 0, momInBus ? 0 : 4);
        m.NpcMom.AddComponent<Animator>();
        var walk = m.NpcMom.AddComponent<MoveAtPath>();
        walk.speed = 2;
        walk.path = new[] { T4.O("Path", t, null, true, momInBus ? -2 : 0).transform };
        m.lookatCam = T4.O("LookCam", t, null, false).AddComponent<UnityStandardAssets.Cameras.LookatTarget>();
        m.HidePosition = T4.O("Hide", t, null, true, 50).transform;
        m.isMomInBus = m.enableBusAtStart = m.showDialog = momInBus;
    }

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
        c.COM = T4.O("COM", car).transform;
        c.maxMotorTorque = 100;
        WheelInfo w = new WheelInfo { collider = T4.C<WheelCollider>("Wheel", car), mesh = T4.O("Mesh", car).transform };
        c.axleInfos = new System.Collections.Generic.List<AxleInfo> { new AxleInfo { leftWheel = w, rightWheel = w, motor = true } };
        T4.O("RoadCone", t);
        T4.O("RoadM_Stop", t);
        return t;
    }

    static bool Drive(S s, bool cone)
    {
        for (int i = 0; i < 400 && !GameObject.Find("CarUI(Clone)"); i++) Engine.Step();
        UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxis("Vertical", 1);
        Engine.Run(0.1f);
        var car = GameObject.Find("Car");
        Assert.Equal(-100f, car.GetComponentInChildren<WheelCollider>().motorTorque);
        if (cone) S.Touch(car, GameObject.Find("RoadCone"));
        S.Touch(car, GameObject.Find("RoadM_Stop"));
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);
        Engine.Run(4.1f);
        Assert.Null(GameObject.Find("CarUI(Clone)"));
        Assert.Empty(Engine.Exceptions);
        Assert.NotEqual(s.completePanel.activeSelf, s.failPanel.activeSelf);
        Engine.Run(3f);
        Assert.Null(GameObject.Find("Next(Clone)"));
        return s.completePanel.activeSelf;
    }

    [Fact]
    public void J24_BusStopPoliceAndDrivingTest()
    {
        var police = S.TaskPrefab("Police");
        L18(police);
        T4.O("Police", police, "UseItem", true, 2);
        var stop = S.TaskPrefab("BusStop");
        Bus(stop, L18(stop), false);
        T4.O("SwitchCam", stop, null, true, 3);
        var office = S.TaskPrefab("Office");
        Bus(office, L18(office), true);
        var s = Level(18, new[] { police, stop, office, Drive() }, new[] { "Police.", "Bus.", "Office.", "Drive." }, x => x.refs.gameObject.AddComponent<MenuManager>());
        T4.Use(s, GameObject.Find("Police"));
        Until(() => GameObject.Find("BusStop(Clone)"));
        Engine.Run(4f);
        S.Touch(T4.P, GameObject.Find("SwitchCam"));
        Assert.False(s.refs.gameObject.activeSelf);
        Assert.False(T4.P.GetComponent<PlayerController>().enabled);
        Assert.Equal(50f, T4.P.transform.position.x, 2);
        Assert.True(GameObject.Find("LookCam").activeSelf);
        var mom = GameObject.Find("NpcMom");
        Until(() => mom.transform.parent.name == "Bus");
        Engine.Run(1f);
        Assert.True(mom.transform.position.x < -1);
        Until(() => GameObject.Find("Office(Clone)"));
        Until(() => T4.Dialog(s) == "How can I get driving licence?");
        Assert.Equal("Manager", GameObject.Find("NpcMom").transform.parent.name);
        Engine.Run(3.6f);
        Assert.Equal("You need to prove your driving skills.", T4.Dialog(s));
        Engine.Run(3f);
        Assert.Null(T4.Dialog(s));
        Assert.True(Drive(s, false));

        Engine.Reset();
        s = Level(18, new[] { Drive(), S.TaskPrefab("Next") }, new[] { "Drive.", "Next." });
        Assert.False(Drive(s, true));
    }
}
