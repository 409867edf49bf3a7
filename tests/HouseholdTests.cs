/*
 * Scripted play-throughs of household levels: fixing a pipe, cooking and pet food, soup and
 * dessert, car wash with laundry, stain and TV, grocery shopping, the school morning and bus, and
 * a study errand. Each test builds its task prefabs from bare GameObjects, fills in the fields
 * those task components read, and starts with Play(level, prefabs). It then drives the scene with
 * PickUpOrDrop, Use, Touch and Engine.Run, asserting dialog, ObjectiveNumber, busy state and which
 * objects exist. Steps follow the task order, because a later task's clone is only checked after
 * the earlier task and its waits finish.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static LevelScene;

public abstract class HomeTest : GameTest
{
    /// <summary>
    /// Exposes the SoundManager singleton, so tests can check whether its looped and effects
    /// sources are playing.
    /// </summary>
    protected static SoundManager Snd { get { return SingeltonBase<SoundManager>.Instance; } }
}

public class HouseholdTests : HomeTest
{
    [Fact]
    public void J25_FixThePipeWithTheRightToolAndPipe()
    {
        var t = TaskPrefab("FixPipe");
        // The sink is the drop place with two BoxColliders. After the correct tool, the test
        // expects colliders[0] enabled and colliders[1] disabled.
        var sink = O("Sink", t, 0, 2, "dropPlace");
        sink.AddComponent<BoxCollider>();
        sink.AddComponent<BoxCollider>();
        var fix = sink.AddComponent<FixPipe>();
        fix.leakage = O("Leak", sink);
        fix.hole = O("Hole", sink);
        // Glow1 starts inactive and is expected to show only while the correct pipe is held.
        fix.glows = new[] { O("Glow0", sink), O("Glow1", sink, 0, 0, null, false) };
        var game = fix.MiniGame = O("PipeGame", t, 0, 0, null, false);
        var end = game.AddComponent<PipeTaskCompletion>();
        end.WinParticles = game.AddComponent<ParticleSystem>();
        end.progressFill = game.AddComponent<Image>();
        // Three pipe tiles rotated 0, 90 and 180 degrees, with alternating types 0 and 1. Only the
        // first two are on the path, so the third never needs to connect.
        for (int i = 0; i < 3; i++)
        {
            var p = O("Pipe" + i, game);
            p.transform.localEulerAngles = new Vector3(0, 0, 90 * i);
            p.AddComponent<Button>();
            var po = p.AddComponent<PipeObject>();
            po.type = (PipeObject.PipeType)(i % 2);
            po.isPartOfPath = i < 2;
        }
        foreach (var n in new[] { "OldTool", "CorrectTool", "CorrectPipe" })
            O(n, t, 1, 0, "PickupItem").AddComponent<DropTask>().DropPosition = sink.transform;
        Play(14, new[] { t });
        fix = Find<FixPipe>();
        // The leak sound loops from the start and stops once the correct tool is dropped.
        Assert.True(Snd.loopedSource.isPlaying);

        PickUpOrDrop("OldTool");
        PickUpOrDrop("Sink");
        // The wrong tool leaves the leak active, and its message clears after one second.
        Assert.Equal("Wrong tool...  Bring the right one.. ", Dialog);
        Assert.True(fix.leakage.activeSelf);
        Engine.Run(1f);
        Assert.Null(Dialog);

        PickUpOrDrop("CorrectTool");
        PickUpOrDrop("Sink");
        Assert.False(fix.leakage.activeSelf);
        Assert.True(fix.colliders[0].enabled);
        Assert.False(fix.colliders[1].enabled);
        Assert.False(Snd.loopedSource.isPlaying);

        PickUpOrDrop("CorrectPipe");
        Assert.True(fix.glows[1].activeSelf);
        // Dropping the pipe hides the glow, opens the minigame, marks P busy and hides the menu by
        // setting its alpha to 0.
        PickUpOrDrop("Sink");
        Assert.False(fix.glows[1].activeSelf);
        Assert.True(fix.MiniGame.activeSelf);
        Assert.True(P.GetComponent<PlayerController>().isBusy);
        Assert.Equal(0f, scene.menu.GetComponent<CanvasGroup>().alpha);
        // Presses each path pipe until it reports isConnected, giving up after four presses.
        foreach (var po in fix.MiniGame.GetComponentsInChildren<PipeObject>().Where(p => p.isPartOfPath))
            for (int k = 0; k < 4 && !po.isConnected; k++) po.GetComponent<Button>().Press();
        end = Find<PipeTaskCompletion>();
        // One frame lets the completion component see the solved path. Then the fill is 1 and the
        // win particles play, and 4.1 seconds later the minigame and the hole are hidden.
        Engine.Step();
        Assert.Equal(1f, end.progressFill.fillAmount);
        Assert.True(end.WinParticles.isPlaying);
        Engine.Run(4.1f);
        Assert.False(fix.MiniGame.activeSelf);
        Assert.False(fix.hole.activeSelf);
        AssertLevelCompletes(4.5f);
    }

    [Fact]
    public void J26_CookBreakfastGrillMeatAndPetFood()
    {
        // Cooking: the deep pan drops on PanDrop, which enables CookKnob. The table's collider
        // starts disabled, and Breakfast stays hidden until the table is used.
        var cook = TaskPrefab("Cook");
        var stove = O("Stove", cook, 2);
        stove.AddComponent<AudioSource>();
        var ct = stove.AddComponent<CookingTask>();
        ct.Drop = Add<BoxCollider>("PanDrop", stove, 0, 0, "dropPlace");
        ct.Cook = Add<BoxCollider>("CookKnob", stove, 0, 0, "UseItem");
        ct.Cook.enabled = false;
        ct.fire = O("Fire", stove, 0, 0, null, false);
        ct.Smoke = O("Smoke", stove, 0, 0, null, false);
        ct.finalposition = O("CookSpot", stove, 0, -1).transform;
        O("Deeppan", cook, 1, 0, "PickupItem").AddComponent<DropTask>().DropPosition = ct.Drop.transform;
        var table = O("Table", cook, -2, 0, "UseItem");
        table.AddComponent<BoxCollider>().enabled = false;
        table.AddComponent<PlaceBreakfastOnTable>().breakfast = O("Breakfast", table, 0, 0, null, false);

        // Barbecue: the grill's collider starts disabled and is expected to turn on once the meat
        // is on MeatSpot.
        var bbq = TaskPrefab("Barbecue");
        var grill = O("BBQGrill", bbq, 3, 0, "UseItem");
        grill.AddComponent<AudioSource>();
        var bt = grill.AddComponent<BBQTask>();
        bt.tc = grill.AddComponent<BoxCollider>();
        bt.tc.enabled = false;
        bt.smoke = O("GrillSmoke", grill, 0, 0, null, false);
        bt.finalposition = grill.transform;
        O("Meat", bbq, 1, 0, "PickupItem").AddComponent<DropTask>().DropPosition = O("MeatSpot", grill, 0, 0, "dropPlace").transform;

        // Pet food: the pet grill's collider starts enabled and is expected to be off after
        // grilling. PlateBBQ starts hidden.
        var pet = TaskPrefab("PetFood");
        var pg = O("Grill", pet, 3, 0, "UseItem");
        pg.AddComponent<AudioSource>();
        var fp = pg.AddComponent<FindPetFood>();
        fp.tc = pg.AddComponent<BoxCollider>();
        fp.smoke = O("PetSmoke", pg, 0, 0, null, false);
        fp.finalposition = pg.transform;
        fp.BBQPlate = O("PlateBBQ", pet, 2, 0, "PickupItem", false);
        O("Meat", pet, 1, 0, "PickupItem").AddComponent<DropTask>().DropPosition = O("PetMeatSpot", pg, 0, 0, "dropPlace").transform;
        // MeatCut is registered as a prefab, and a MeatCut(Clone) child is expected under each
        // bowl after it is used.
        var cut = Engine.Prefab(new GameObject("MeatCut"));
        var bowls = Enumerable.Range(0, 3).Select(i => Add<DropMeat>("PetBowl" + i, pet, -i, 0, "UseItem")).ToArray();
        // Each bowl links to the other two by index modulo 3: bowl 0 gets 1 and 2, bowl 1 gets 2
        // and 0, and bowl 2 gets 0 and 1.
        for (int i = 0; i < 3; i++)
        {
            bowls[i].gameObject.AddComponent<BoxCollider>();
            bowls[i].meat = cut;
            bowls[i].drop1 = bowls[(i + 1) % 3];
            bowls[i].drop2 = bowls[(i + 2) % 3];
        }
        Play(18, new[] { cook, bbq, pet });
        var busy = P.GetComponent<PlayerController>();

        PickUpOrDrop("Deeppan");
        PickUpOrDrop("PanDrop");
        Assert.True(Find<CookingTask>().Cook.enabled);
        // 2.1 seconds after lighting, fire and smoke exist and P is held busy at CookSpot. Three
        // more seconds free P and reach objective 3.
        Use("CookKnob");
        Engine.Run(2.1f);
        Assert.NotNull(F("Fire"));
        Assert.NotNull(F("Smoke"));
        Assert.True(busy.isBusy);
        Assert.Equal(F("CookSpot").transform.position, P.transform.position);
        Engine.Run(3f);
        Assert.False(busy.isBusy);
        Assert.Equal(3, ObjectiveNumber);
        Use("Table");
        Assert.NotNull(F("Breakfast"));
        Engine.Run(2.1f);
        Assert.Equal(4, ObjectiveNumber);
        Engine.Run(3.5f);

        // Dropping the meat enables the grill collider and shows Use. The grill smoke and busy
        // state end after about 3.1 seconds.
        PickUpOrDrop("Meat");
        PickUpOrDrop("MeatSpot");
        Assert.True(Find<BBQTask>().tc.enabled);
        Assert.True(scene.refs.Use.activeSelf);
        Engine.Run(3.5f);
        Assert.NotNull(F("Barbecue(Clone)"));
        Use("BBQGrill");
        Assert.NotNull(F("GrillSmoke"));
        Assert.True(busy.isBusy);
        Engine.Run(3.1f);
        Assert.False(busy.isBusy);
        Engine.Run(3.5f);

        // Touching a bowl before the pet meat is grilled must not offer Use.
        Touch(P, F("PetBowl0"));
        Assert.False(scene.refs.Use.activeSelf);
        PickUpOrDrop("Meat");
        PickUpOrDrop("PetMeatSpot");
        Assert.True(scene.refs.Use.activeSelf);
        Use("Grill");
        Assert.NotNull(F("PetSmoke"));
        Engine.Run(3.1f);
        Assert.False(F("Grill").GetComponent<BoxCollider>().enabled);
        // Picking up the plate sets hasPlate. Using each bowl then leaves a meat cut under it, and
        // the plate is gone after the third bowl.
        PickUpOrDrop("PlateBBQ");
        Assert.True(Find<FindPetFood>().hasPlate);
        for (int i = 0; i < 3; i++)
        {
            Use("PetBowl" + i);
            Assert.NotNull(F("PetBowl" + i).transform.Find("MeatCut(Clone)"));
        }
        Assert.Null(F("PlateBBQ"));
        Engine.Run(3.1f);
        AssertLevelCompletes(4.5f);
    }

    /// <summary>
    /// Builds the shared pan setup: a MakeFoodTask on the pan, a hidden cook knob and flame, a
    /// table with a disabled collider, a hidden bowl that drops onto the table's ServeSpot, and a
    /// PanSpot drop place. The table and bowl names change with choco, so the soup and dessert
    /// copies can be told apart by name in one scene.
    /// </summary>
    static MakeFoodTask Kitchen(GameObject t, bool choco)
    {
        var pan = O("Pan", t, 2);
        pan.AddComponent<BoxCollider>();
        var mf = pan.AddComponent<MakeFoodTask>();
        mf.cookChocolate = choco;
        mf.cook = O("CookKnob", pan, 0, 0, "UseItem", false);
        mf.flameSmoke = O("Flame", pan, 0, 0, null, false);
        mf.Table = O(choco ? "sidetable" : "DinnerTable", t, -2, 0, "dropPlace");
        mf.Table.AddComponent<BoxCollider>().enabled = false;
        mf.soupBowl = O(choco ? "chocolateBowl" : "soupBowl", t, 1, 1, "PickupItem", false);
        mf.soupBowl.AddComponent<DropTask>().DropPosition = O("ServeSpot", mf.Table).transform;
        // PanSpot is the ingredient drop target, and tests reach it through transform.Find on the
        // pan.
        O("PanSpot", pan, 0, 0, "dropPlace");
        return mf;
    }

    /// <summary>
    /// Lights the knob, waits the given time with Run's 0.25 argument, then presses Use and expects
    /// the flame to be gone. The wait decides the result: 30 seconds in the soup test leaves
    /// cookedStatus at 0.
    /// </summary>
    void Cook(float seconds)
    {
        Use("CookKnob");
        Assert.NotNull(F("Flame"));
        Engine.Run(seconds, 0.25f);
        scene.Press(scene.refs.Use);
        Assert.Null(F("Flame"));
    }

    [Fact]
    public void J27_MakeSoupServeItAndMakeChocolateDessert()
    {
        var soup = TaskPrefab("Soup");
        var mf = Kitchen(soup, false);
        // ServeDesert goes on the table's first child, ServeSpot, and all three food slots point
        // to the same Food1 object.
        var serve = mf.Table.transform.GetChild(0).gameObject.AddComponent<ServeDesert>();
        serve.food1 = O("Food1", mf.Table, 0, 0, null, false);
        serve.food2 = serve.food3 = serve.food1;
        var pan = mf.transform.Find("PanSpot");
        var bottle = O("WaterBottle", soup, 3, 0, "UseItem");
        bottle.AddComponent<Animator>();
        bottle.AddComponent<BoxCollider>();
        bottle.AddComponent<UseBottle>().pickpoint = bottle.transform;
        // The chicken bowl and egg start with disabled colliders and hidden glows. Filling water
        // enables the chicken, and dropping the chicken enables the egg.
        foreach (var n in new[] { "ChickenBowl", "Egg" })
        {
            var g = O(n, soup, 1, 0, "PickupItem");
            g.AddComponent<DropTask>().DropPosition = pan;
            var box = g.AddComponent<BoxCollider>();
            box.enabled = false;
            if (n == "Egg") { mf.egg = box; mf.eggGlow = O("EggGlow", g, 0, 0, null, false); }
            else { mf.chicken = box; mf.chickenGlow = O("ChickenGlow", g, 0, 0, null, false); }
        }
        var des = TaskPrefab("Dessert");
        var mf2 = Kitchen(des, true);
        // Moves SideGlow to child index 0 of the side table, ahead of ServeSpot.
        O("SideGlow", mf2.Table, 0, 0, null, false).transform.SetAsFirstSibling();
        // Only sugar starts as a pickup, while salt and cocoa are Untagged. The test expects each
        // one to become pickable only after the previous one is dropped, in this order.
        foreach (var n in new[] { "sugarBowl", "saltBowl", "chcoco_powderBowl" })
            O(n, des, 1, 0, n == "sugarBowl" ? "PickupItem" : "Untagged").AddComponent<DropTask>().DropPosition = mf2.transform.Find("PanSpot");
        Play(24, new[] { soup, des });

        Use("WaterBottle");
        Assert.True(P.GetComponent<PlayerController>().isBusy);
        Assert.True(F("WaterBottle").GetComponent<Animator>().GetBool("Use"));
        Engine.Run(4.6f);
        Assert.False(P.GetComponent<PlayerController>().isBusy);
        Assert.True(F("ChickenBowl").GetComponent<BoxCollider>().enabled);
        Assert.NotNull(F("ChickenGlow"));
        PickUpOrDrop("ChickenBowl", false);
        PickUpOrDrop("PanSpot");
        Assert.True(F("Egg").GetComponent<BoxCollider>().enabled);
        PickUpOrDrop("Egg");
        PickUpOrDrop("PanSpot");
        Assert.Null(F("Egg"));
        Cook(30f);
        Assert.Equal(0, Find<MakeFoodTask>().cookedStatus);
        Assert.True(F("DinnerTable").GetComponent<BoxCollider>().enabled);
        PickUpOrDrop("soupBowl", false);
        PickUpOrDrop("DinnerTable");
        Assert.NotNull(F("Food1"));
        Assert.Equal("Yumm...  :D ", Dialog);
        Engine.Run(4f);
        Assert.NotNull(F("Dessert(Clone)"));

        Touch(P, F("saltBowl"));
        Assert.False(scene.refs.PickUp.activeSelf);
        foreach (var n in new[] { "sugarBowl", "saltBowl", "chcoco_powderBowl" })
        {
            PickUpOrDrop(n, false);
            PickUpOrDrop("PanSpot");
            Assert.Null(F(n));
        }
        // A 10-second cook hides the timer tutorial and shows the side-table glow, which goes away
        // once the chocolate bowl is served.
        Cook(10f);
        Assert.False(scene.tutorials.Timer.activeSelf);
        Assert.NotNull(F("SideGlow"));
        PickUpOrDrop("chocolateBowl", false);
        PickUpOrDrop("sidetable");
        Assert.Null(F("SideGlow"));
        AssertLevelCompletes(4.5f);
    }

    [Fact]
    public void J28_WashCarLaundryStainAndWatchTv()
    {
        var car = TaskPrefab("CarWash");
        var ct = Add<CleanCarTask>("Car", car, 3, 0, "UseItem");
        ct.Car = ct.gameObject;
        ct.gameObject.AddComponent<MeshRenderer>();
        // After washing, the car's sharedMaterial is expected to be this same Material instance.
        ct.CleanMaterial = new Material(Shader.Find("Standard"));
        ct.finalposition = O("WashSpot", car, 3, -1).transform;
        O("Foam", O("Sponge", car, 1, 0, "PickupItem"), 0, 0, null, false);

        var laundry = TaskPrefab("Laundry");
        var wm = O("Washer", laundry, 3, 0, "UseItem");
        wm.AddComponent<AudioSource>();
        wm.AddComponent<WashTask>();
        O("cloths", laundry, 1, 0, "PickupItem").AddComponent<DropTask>().DropPosition = O("Drum", wm, 0, 0, "dropPlace").transform;

        var stain = TaskPrefab("Stain");
        var sm = O("Machine", stain, 3, 0, "UseItem");
        sm.AddComponent<AudioSource>();
        var st = sm.AddComponent<StainTask>();
        O("cloths", stain, 1, 0, "PickupItem").AddComponent<DropTask>().DropPosition = O("Door", sm, 0, 0, "dropPlace").transform;
        st.finalposition = O("MachineSpot", stain, 3, -1).transform;
        st.bottleCam = O("BottleCam", stain, 10, 0);
        // Three bottles at x = 9, 10, 11 in the order water, vinegar, detergent, each with a
        // disabled collider. aa, bb and cc take them in that order.
        var b = new[] { "WaterBottle", "VinegarBottle", "DetergentBottle" }.Select((n, i) => O(n, stain, 9 + i, 1.5f)).ToArray();
        foreach (var x in b) { x.AddComponent<Animator>(); x.AddComponent<BoxCollider>().enabled = false; }
        st.aa = b[0]; st.bb = b[1]; st.cc = b[2];
        st.touch = Add<TouchListener>("Touch", stain);
        st.touch.machine = sm;

        var tv = TaskPrefab("WatchTv");
        var set = O("TV", tv, 3, 0, "UseItem");
        set.AddComponent<AudioSource>();
        set.AddComponent<TvTask>().TvImage = O("Screen", set, 0, 0, null, false);
        Add<WatchTask>("Sofa", tv, -3, 0, "UseItem").finalposition = O("Seat", tv, -3, 1).transform;
        Play(16, new[] { car, laundry, stain, tv });
        var pc = P.GetComponent<PlayerController>();

        // Using the car without the sponge only shows a hint. With the sponge it shows foam, sets
        // busy and fires the carwash trigger.
        Use("Car");
        Assert.Equal("Use Sponge to clean", Dialog);
        PickUpOrDrop("Sponge");
        Use("Car");
        Assert.NotNull(F("Foam"));
        Assert.True(pc.isBusy);
        Assert.True(P.GetComponent<Animator>().IsTriggerSet("carwash"));
        Engine.Run(6.1f);
        Assert.Null(F("Foam"));
        Assert.Same(Find<CleanCarTask>().CleanMaterial, F("Car").GetComponent<MeshRenderer>().sharedMaterial);
        Engine.Run(3f);

        Use("Washer");
        Assert.Equal("place Cloths in side Machine", Dialog);
        PickUpOrDrop("cloths");
        PickUpOrDrop("Drum");
        Assert.True(scene.refs.Use.activeSelf);
        Engine.Run(1f);
        Assert.Null(F("cloths"));
        // The cloths disappear about a second after the drop. Pressing Use then starts Washing,
        // which runs for about six seconds.
        scene.Press(scene.refs.Use);
        Assert.True(Find<WashTask>().Washing);
        Engine.Run(6.1f);

        PickUpOrDrop("cloths");
        // Records P's position before the stain drop moves P to MachineSpot. The test expects that
        // position to be restored once the right material is chosen.
        var at = P.transform.position;
        PickUpOrDrop("Door");
        Assert.Equal("add appropriate Material inside Machine. ", Dialog);
        Assert.Equal(F("MachineSpot").transform.position, P.transform.position);
        Engine.Run(3f);
        // stainType - 1 is the correct bottle index, and type % 3 is always a different index,
        // used first to get the wrong-material message. For type 1 this gives wrong 1 and right 0;
        // for type 3 it gives wrong 0 and right 2.
        var type = Find<StainTask>().stainType;
        foreach (var i in new[] { type % 3, type - 1 })
        {
            // Clicks a bottle by pressing the mouse at its screen position for one step and then
            // releasing.
            Input.SetMouse(Camera.main.WorldToScreenPoint(F(b[i].name).transform.position), true);
            Engine.Step();
            Input.SetMouse(Input.mousePosition, false);
            Assert.True(F(b[i].name).GetComponent<Animator>().IsTriggerSet("Use"));
            Engine.Run(5.1f);
            Assert.Equal(i == type - 1 ? null : "Wrong material, Choose another one...", Dialog);
        }
        Assert.True(Find<StainTask>().hasMaterial);
        Assert.Equal(at, P.transform.position);
        Use("Machine");
        Engine.Run(6.1f);

        // The sofa refuses until the TV is on. Sitting disables the CharacterController and fires
        // sit; stand fires after 6.1 seconds, and the controller comes back 2 seconds later.
        Use("Sofa");
        Assert.Equal("Switch on Tv", Dialog);
        Use("TV");
        Assert.NotNull(F("Screen"));
        Use("Sofa");
        Assert.False(P.GetComponent<CharacterController>().enabled);
        Assert.True(P.GetComponent<Animator>().IsTriggerSet("sit"));
        Engine.Run(6.1f);
        Assert.True(P.GetComponent<Animator>().IsTriggerSet("stand"));
        Engine.Run(2f);
        Assert.True(P.GetComponent<CharacterController>().enabled);
        Assert.Equal(10, ObjectiveNumber);
        AssertLevelCompletes(4.5f);
    }

    [Fact]
    public void J29_AskForGroceriesBreakTheTvAndShop()
    {
        var ask = TaskPrefab("Ask");
        var at = Add<AskForGroceryTask>("Family", ask);
        at.HitDist = 1.5f;
        // Family members stand 5 units out along +x, -x and +z. The test moves P to 4.5 along each
        // axis to trigger each request in turn.
        at.Man = O("Man", ask, 5);
        at.boy = O("Boy", ask, -5);
        at.girl = O("Girl", ask, 0, 5);

        var home = TaskPrefab("Home");
        var tv = O("TV", home, 0, 4);
        tv.AddComponent<AudioSource>();
        tv.AddComponent<TvTask>().TvImage = O("Screen", tv, 0, 0, null, false);
        var sw = O("TvSwitch", home, 2, 4, "UseItem");
        sw.AddComponent<BoxCollider>().enabled = false;
        sw.AddComponent<Rigidbody>().useGravity = false;
        sw.AddComponent<TvSwitch>();
        var dad = O("Dad", home, -2);
        dad.AddComponent<Animator>();
        dad.AddComponent<NavMeshAgent>();
        dad.AddComponent<NPCFollow>();
        dad.AddComponent<MomBehaviorShoppingTask>().david = dad;
        var shop = Add<ShoppingTask>("Note", home, 1, 0, "UseItem");
        shop.gameObject.AddComponent<BoxCollider>();
        shop.Dad = dad;
        shop.tvSwitch = sw;
        shop.pos1 = O("Pos1", home, -2, 3, null, false);
        shop.pos2 = O("Pos2", home, 1, 3, null, false);
        O("EndTask", home, 0, -6);

        var store = TaskPrefab("Store");
        var door = O("Doorway", store, 0, -3);
        door.AddComponent<BoxCollider>();
        door.AddComponent<DoorwayScript>();
        var sb = Add<ShoppingBasket>("shopping_basket", store, 1, 0, "PickupItem");
        sb.Items = O("Shelf", store, 0, 3, null, false);
        for (int i = 0; i < 10; i++) O((i == 4 ? "Bad" : "Good") + "Item" + i, sb.Items, i, 0, "PickupItem");
        sb.counter = O("Counter", store, -3);
        sb.counter.AddComponent<BoxCollider>().enabled = false;
        sb.counter.AddComponent<GroceryCounter>().doorway = door;
        Play(19, new[] { ask, home, store });

        P.transform.position = new Vector3(4.5f, 0, 0);
        Engine.Step();
        Assert.Equal("Bring steak, but do take care of budget...", Dialog);
        Engine.Run(2.1f);
        P.transform.position = new Vector3(-4.5f, 0, 0);
        Engine.Step();
        Assert.Equal("I want Nutella... <3", Dialog);
        // Stepping back toward Man while Boy's line shows brings no new line, and the dialog is
        // empty after 2.1 seconds.
        P.transform.position = new Vector3(4.5f, 0, 0);
        Engine.Run(2.1f);
        Assert.Null(Dialog);
        P.transform.position = new Vector3(0, 0, 4.5f);
        Engine.Step();
        Assert.Equal("Please bring chocolates and candies... :P", Dialog);
        Engine.Run(2.1f);
        Assert.Equal(1, ObjectiveNumber);
        P.transform.position = Vector3.zero;
        Engine.Run(3.5f);

        Assert.NotNull(F("Screen"));
        // Using the note sends Dad to Pos1. The test waits for Dad to arrive within 0.01 and
        // touches Pos1, which removes it.
        Use("Note");
        Dad = F("Dad");
        RunUntil(() => Vector3.Distance(Dad.transform.position, F("Pos1").transform.position) < 0.01f);
        Touch(Dad, F("Pos1"));
        Assert.Null(F("Pos1"));
        // The switch then falls with gravity on and the screen is gone within 1.3 seconds. Dad
        // continues to Pos2 and remarks on the TV.
        Use("TvSwitch");
        Engine.Run(1.3f);
        Assert.Null(F("Screen"));
        Assert.True(F("TvSwitch").GetComponent<Rigidbody>().useGravity);
        Engine.Run(2f);
        RunUntil(() => Vector3.Distance(Dad.transform.position, F("Pos2").transform.position) < 0.01f);
        Touch(Dad, F("Pos2"));
        Engine.Run(2.1f);
        Assert.Equal("Oh! What happened to the TV.", Dialog);
        Engine.Run(3f);
        Assert.Equal("Let's go out for shopping.", Dialog);
        // Dad follows P to z = -6, and touching EndTask sets objective 4.
        P.transform.position = new Vector3(0, 0, -6);
        RunUntil(() => Vector3.Distance(Dad.transform.position, P.transform.position) < 0.01f);
        Touch(Dad, F("EndTask"));
        Assert.Equal(4, ObjectiveNumber);
        Engine.Run(3.5f);

        Touch(P, F("Doorway"));
        PickUpOrDrop("shopping_basket");
        Assert.True(P.GetComponent<HandPosition>().basketInHand);
        // Ten shelf items, of which item 4 is the only bad one. Every item still goes into the
        // basket, the bad one draws a complaint, and after the tenth the counter collider is
        // enabled.
        for (int i = 0; i < 10; i++)
        {
            var item = F((i == 4 ? "Bad" : "Good") + "Item" + i);
            PressPickUpAt(item);
            Assert.Equal(F("shopping_basket").transform, item.transform.parent);
            if (i == 4) Assert.Equal("Bad choice!!  Item not required..  :(", Dialog);
        }
        Assert.Equal("All items purchased...  Now go back to the Counter...", Dialog);
        Assert.True(F("Counter").GetComponent<BoxCollider>().enabled);
        // After 30 seconds, leaving through the doorway unpaid gives the not-bought message.
        // Paying at the counter then lets the doorway finish the task with P busy.
        Engine.Run(30f, 0.25f);
        Touch(P, F("Doorway"));
        Touch(P, F("Doorway"));
        Assert.StartsWith("You have either not bought all items", Dialog);
        Touch(P, F("Counter"));
        Assert.Equal("Have a good day Ma'am... :) ", Dialog);
        Touch(P, F("Doorway"));
        Assert.True(P.GetComponent<PlayerController>().isBusy);
        Engine.Run(2.1f);
        Assert.Equal(7, ObjectiveNumber);
        AssertLevelCompletes(4.5f);
    }

    /// <summary>
    /// Holds the Dad object found after Use("Note"), for the distance checks in the RunUntil
    /// conditions.
    /// </summary>
    GameObject Dad;

    [Fact]
    public void J30_PackTheSchoolBagAndSeeTheKidsOntoTheBus()
    {
        var am = TaskPrefab("SchoolMorning");
        var arrows = Add<ArrowsController>("Arrows", am);
        // Four arrows with only Arrow0 active. current becomes 1 after the bag is picked up and 3
        // after the girl gets the bottle.
        arrows.Arrows = Enumerable.Range(0, 4).Select(i => O("Arrow" + i, am, 0, 0, null, i == 0)).ToArray();
        var girl = Walker("Girl", am, 3, 0);
        girl.tag = "dropPlace";
        girl.AddComponent<BoxCollider>();
        girl.AddComponent<NPCFollow>();
        var gl = girl.AddComponent<GiveLunchToChildren>();
        // The bag ends up parented to BagSpot on the girl. The water bottle's collider and glow
        // stay off until then, and the bottle is later parented to the bag.
        gl.bag = O("SchoolBag", am, 1, 0, "PickupItem");
        gl.bagPosition = O("BagSpot", girl);
        gl.waterBottle = O("WaterBottle", am, -1, 0, "PickupItem");
        gl.waterBottle.AddComponent<BoxCollider>().enabled = false;
        gl.glow = O("glow", gl.waterBottle, 0, 0, null, false);
        O("BusStop", am, 0, 20, "BusStop").AddComponent<BusStopTask>();
        var bus = Add<BussMove>("Bus", am, 0, 24);
        bus.wheel = new[] { Add<WheelRotate>("Wheel", bus.gameObject) };
        // Kids stand at (5, 5) and (-5, 5) and must gather near P at the stop at z = 20.
        bus.kids = new[] { Walker("Kid1", am, 5, 5), Walker("Kid2", am, -5, 5) };
        foreach (var k in bus.kids) k.AddComponent<SchoolBusNpc>();

        var board = TaskPrefab("BoardBus");
        // The school bus starts at x = 190, turned 90 degrees about y, and is expected to stop at
        // x ≥ 195.
        var sb = Add<SchoolBusMove>("SchoolBus", board, 190);
        sb.transform.localEulerAngles = new Vector3(0, 90, 0);
        sb.wheel = new[] { Add<WheelRotate>("Wheel", sb.gameObject) };
        O("BusDoor", sb.gameObject).AddComponent<BusStartTrigger>();
        Walker("Girl", board, 186, 0).AddComponent<NPCFollow>();
        O("LevelEndTrigger", board, 200, 3);
        Play(1, new[] { am, board });

        PickUpOrDrop("SchoolBag");
        Assert.Equal(1, Find<ArrowsController>().current);
        PickUpOrDrop("Girl", false);
        Assert.Equal(F("BagSpot").transform, F("SchoolBag").transform.parent);
        Assert.NotNull(F("glow"));
        PickUpOrDrop("WaterBottle");
        Assert.Null(F("glow"));
        PickUpOrDrop("Girl");
        Assert.Equal(F("SchoolBag").transform, F("WaterBottle").transform.parent);
        Assert.Equal("Thanks Mom!\nYou are the best.", Dialog);
        Assert.Equal(3, Find<ArrowsController>().current);
        Assert.Equal(4, ObjectiveNumber);
        P.transform.position = new Vector3(0, 0, 20);
        RunUntil(() => new[] { "Girl", "Kid1", "Kid2" }.All(n => Vector3.Distance(F(n).transform.position, P.transform.position) < 1));
        // Kid1 alone at the stop, even touched twice, leaves the bus stopped. Only after Kid2
        // arrives does Kid1 disappear and the bus pass z = 24 with turning wheels.
        Touch(F("Kid1"), F("BusStop"));
        Touch(F("Kid1"), F("BusStop"));
        Engine.Run(1.1f);
        Assert.False(Find<BussMove>().BusMove);
        Touch(F("Kid2"), F("BusStop"));
        Engine.Run(1.2f);
        Assert.Null(F("Kid1"));
        Assert.True(F("Bus").transform.position.z > 24);
        Assert.NotEqual(Quaternion.identity, F("Wheel").transform.localRotation);
        Engine.Run(3f);
        Assert.Equal(5, ObjectiveNumber);
        Engine.Run(3.5f);

        // The girl and then P touching BusDoor starts the looped sound. When the bus stops, its
        // wheels stop, the loop ends and the effects source holds the horn clip.
        Touch(F("Girl"), F("BusDoor"));
        Touch(P, F("BusDoor"));
        Assert.True(Snd.loopedSource.isPlaying);
        RunUntil(() => !Find<SchoolBusMove>().BusMove);
        Assert.True(F("SchoolBus").transform.position.x >= 195);
        Assert.False(F("Wheel").GetComponent<WheelRotate>().move);
        Assert.False(Snd.loopedSource.isPlaying);
        Assert.Equal("BUSHORNSOUND", Snd.gamePlayEffectsSource.clip.name);
        RunUntil(() => Vector3.Distance(F("Girl").transform.position, F("LevelEndTrigger").transform.position) < 0.01f);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J31_BringTheStudyingGirlHerBookAndBag()
    {
        var t = TaskPrefab("Study");
        O("studyingGIRL", t, 3, 0, "UseItem");
        var m = Add<study_level_manager>("StudyManager", t);
        m.arrows = new[] { O("BookArrow", t, 0, 0, null, false) };
        m.colliders = new[] { Add<BoxCollider>("BookPlace", t, -3, 0, "dropPlace") };
        m.colliders[0].enabled = false;
        m.bagpos = O("BagPos", t, 3, 1).transform;
        m.hand_LTargetInPlayer = m.bagpos;
        O("EnglishBook", t, 1, 0, "PickupItem").AddComponent<DropTask>().DropPosition = m.colliders[0].transform;
        var bowl = O("Bowl", t, -1);
        bowl.AddComponent<BoxCollider>();
        O("glow", bowl, 0, 0, null, false);
        Play(20, new[] { t });

        // Talking to the girl hides Use, shows the book arrow, enables BookPlace and sets
        // objective 1.
        Use("studyingGIRL");
        Assert.Equal("Mom! Please give me my English Book and School Bag", Dialog);
        Assert.False(scene.refs.Use.activeSelf);
        Assert.NotNull(F("BookArrow"));
        Assert.True(F("BookPlace").GetComponent<BoxCollider>().enabled);
        Assert.Equal(1, ObjectiveNumber);
        Engine.Run(3f);
        Assert.Null(Dialog);
        // Holding the book turns on CharacterIK, and touching the girl while holding it offers no
        // Use.
        PickUpOrDrop("EnglishBook", false);
        Assert.True(P.GetComponent<CharacterIK>().isActiveIK);
        Touch(P, F("studyingGIRL"));
        Assert.False(scene.refs.Use.activeSelf);
        PickUpOrDrop("BookPlace");
        // Dropping the book turns Bowl into a pickup with a visible glow, and picking it up hides
        // the glow and sets objective 4.
        Assert.Null(F("EnglishBook"));
        Assert.Equal("PickupItem", F("Bowl").tag);
        Assert.NotNull(F("glow"));
        PickUpOrDrop("Bowl", false);
        Assert.Null(F("glow"));
        Assert.Equal(4, ObjectiveNumber);
        // Handing over the bowl moves it to BagPos, untags the girl and sets objective 5.
        Use("studyingGIRL");
        Assert.Equal("Thank You Mom!", Dialog);
        Assert.Equal(F("BagPos").transform.position, F("Bowl").transform.position);
        Assert.Equal("Untagged", F("studyingGIRL").tag);
        Assert.Equal(5, ObjectiveNumber);
        Engine.Run(2.1f);
        AssertLevelCompletes(4.5f);
    }
}
