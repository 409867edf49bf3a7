using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static LevelScene;

public abstract class HomeTest : GameTest
{
    protected LevelScene s;
    protected static GameObject P { get { return Player; } }
    protected static GameObject G(string n) { return GameObject.Find(n); }
    protected static T F<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
    protected static SoundManager Snd { get { return SingeltonBase<SoundManager>.Instance; } }

    protected static GameObject O(string n, GameObject parent, float x = 0, float z = 0, string tag = null, bool active = true)
    {
        var g = Obj(n, parent, tag, active);
        g.transform.localPosition = new Vector3(x, 0, z);
        return g;
    }

    protected static T C<T>(string n, GameObject parent, float x = 0, float z = 0, string tag = null, bool active = true) where T : Component
    {
        return O(n, parent, x, z, tag, active).AddComponent<T>();
    }

    /// <summary>Objectives "0", "1", ... so the text counts the steps; follow points on the player.</summary>
    protected void Play(int level, Action<LevelScene> extra, params GameObject[] tasks)
    {
        s = Level(level, tasks, tasks.Select(t => t.name).ToArray(), x =>
        {
            x.objectives.levels = new ObjectiveManager.LevelObjectives[level + 1];
            x.objectives.levels[level] = new ObjectiveManager.LevelObjectives { objectives = Enumerable.Range(0, 40).Select(i => "" + i).ToArray() };
            Obj("GirlFollowPoint", x.playerPrefab);
            Obj("DogFollowPoint", x.playerPrefab);
            if (extra != null) extra(x);
        });
    }

    protected int Goal { get { return int.Parse(s.objectives.objectiveText.text); } }
    protected string Say { get { return s.tutorials.Dialog.transform.GetChild(0).gameObject.activeInHierarchy ? s.tutorials.Dialog_Text.text : null; } }

    /// <summary>Pick up or drop at target; ev delivers the animation's PickInHand event.</summary>
    protected void Pick(GameObject target, bool ev = true)
    {
        Touch(P, target);
        s.Press(s.refs.PickUp);
        if (ev) P.SendMessage("PickInHand");
        Engine.Run(1.2f);
    }

    protected void Use(GameObject target) { Touch(P, target); s.Press(s.refs.Use); }

    protected static void Until(Func<bool> done, float max = 30f)
    {
        for (float t = 0; t < max && !done(); t += 0.05f) Engine.Step();
        Assert.True(done());
    }

    protected void End(bool won = true)
    {
        Engine.Run(4.5f);
        Assert.True((won ? s.completePanel : s.failPanel).activeSelf);
        Assert.Empty(Engine.Exceptions);
    }
}

public class HouseholdTests : HomeTest
{
    [Fact]
    public void J25_FixThePipeWithTheRightToolAndPipe()
    {
        var t = TaskPrefab("FixPipe");
        var sink = O("Sink", t, 0, 2, "dropPlace");
        sink.AddComponent<BoxCollider>();
        sink.AddComponent<BoxCollider>();
        var fix = sink.AddComponent<FixPipe>();
        fix.leakage = O("Leak", sink);
        fix.hole = O("Hole", sink);
        fix.glows = new[] { O("Glow0", sink), O("Glow1", sink, 0, 0, null, false) };
        var game = fix.MiniGame = O("PipeGame", t, 0, 0, null, false);
        var end = game.AddComponent<PipeTaskCompletion>();
        end.WinParticles = game.AddComponent<ParticleSystem>();
        end.progressFill = game.AddComponent<Image>();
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
        Play(14, null, t);
        fix = F<FixPipe>();
        Assert.True(Snd.loopedSource.isPlaying);

        Pick(G("OldTool"));
        Pick(G("Sink"));
        Assert.Equal("Wrong tool...  Bring the right one.. ", Say);
        Assert.True(fix.leakage.activeSelf);
        Engine.Run(1f);
        Assert.Null(Say);

        Pick(G("CorrectTool"));
        Pick(G("Sink"));
        Assert.False(fix.leakage.activeSelf);
        Assert.True(fix.colliders[0].enabled);
        Assert.False(fix.colliders[1].enabled);
        Assert.False(Snd.loopedSource.isPlaying);

        Pick(G("CorrectPipe"));
        Assert.True(fix.glows[1].activeSelf);
        Pick(G("Sink"));
        Assert.False(fix.glows[1].activeSelf);
        Assert.True(fix.MiniGame.activeSelf);
        Assert.True(P.GetComponent<PlayerController>().isBusy);
        Assert.Equal(0f, s.menu.GetComponent<CanvasGroup>().alpha);
        foreach (var po in fix.MiniGame.GetComponentsInChildren<PipeObject>().Where(p => p.isPartOfPath))
            for (int k = 0; k < 4 && !po.isConnected; k++) po.GetComponent<Button>().Press();
        end = F<PipeTaskCompletion>();
        Engine.Step();
        Assert.Equal(1f, end.progressFill.fillAmount);
        Assert.True(end.WinParticles.isPlaying);
        Engine.Run(4.1f);
        Assert.False(fix.MiniGame.activeSelf);
        Assert.False(fix.hole.activeSelf);
        End();
    }

    [Fact]
    public void J26_CookBreakfastGrillMeatAndPetFood()
    {
        var cook = TaskPrefab("Cook");
        var stove = O("Stove", cook, 2);
        stove.AddComponent<AudioSource>();
        var ct = stove.AddComponent<CookingTask>();
        ct.Drop = C<BoxCollider>("PanDrop", stove, 0, 0, "dropPlace");
        ct.Cook = C<BoxCollider>("CookKnob", stove, 0, 0, "UseItem");
        ct.Cook.enabled = false;
        ct.fire = O("Fire", stove, 0, 0, null, false);
        ct.Smoke = O("Smoke", stove, 0, 0, null, false);
        ct.finalposition = O("CookSpot", stove, 0, -1).transform;
        O("Deeppan", cook, 1, 0, "PickupItem").AddComponent<DropTask>().DropPosition = ct.Drop.transform;
        var table = O("Table", cook, -2, 0, "UseItem");
        table.AddComponent<BoxCollider>().enabled = false;
        table.AddComponent<PlaceBreakfastOnTable>().breakfast = O("Breakfast", table, 0, 0, null, false);

        var bbq = TaskPrefab("Barbecue");
        var grill = O("BBQGrill", bbq, 3, 0, "UseItem");
        grill.AddComponent<AudioSource>();
        var bt = grill.AddComponent<BBQTask>();
        bt.tc = grill.AddComponent<BoxCollider>();
        bt.tc.enabled = false;
        bt.smoke = O("GrillSmoke", grill, 0, 0, null, false);
        bt.finalposition = grill.transform;
        O("Meat", bbq, 1, 0, "PickupItem").AddComponent<DropTask>().DropPosition = O("MeatSpot", grill, 0, 0, "dropPlace").transform;

        var pet = TaskPrefab("PetFood");
        var pg = O("Grill", pet, 3, 0, "UseItem");
        pg.AddComponent<AudioSource>();
        var fp = pg.AddComponent<FindPetFood>();
        fp.tc = pg.AddComponent<BoxCollider>();
        fp.smoke = O("PetSmoke", pg, 0, 0, null, false);
        fp.finalposition = pg.transform;
        fp.BBQPlate = O("PlateBBQ", pet, 2, 0, "PickupItem", false);
        O("Meat", pet, 1, 0, "PickupItem").AddComponent<DropTask>().DropPosition = O("PetMeatSpot", pg, 0, 0, "dropPlace").transform;
        var cut = Engine.Prefab(new GameObject("MeatCut"));
        var bowls = Enumerable.Range(0, 3).Select(i => C<DropMeat>("PetBowl" + i, pet, -i, 0, "UseItem")).ToArray();
        for (int i = 0; i < 3; i++)
        {
            bowls[i].gameObject.AddComponent<BoxCollider>();
            bowls[i].meat = cut;
            bowls[i].drop1 = bowls[(i + 1) % 3];
            bowls[i].drop2 = bowls[(i + 2) % 3];
        }
        Play(18, null, cook, bbq, pet);
        var busy = P.GetComponent<PlayerController>();

        Use(G("CookKnob"));
        Engine.Run(2f);
        Assert.Null(G("Fire"));
        Pick(G("Deeppan"));
        Pick(G("PanDrop"));
        Assert.True(F<CookingTask>().Cook.enabled);
        Use(G("CookKnob"));
        Engine.Run(2.1f);
        Assert.NotNull(G("Fire"));
        Assert.NotNull(G("Smoke"));
        Assert.True(busy.isBusy);
        Assert.Equal(G("CookSpot").transform.position, P.transform.position);
        Engine.Run(3f);
        Assert.False(busy.isBusy);
        Assert.Equal(3, Goal);
        Use(G("Table"));
        Assert.NotNull(G("Breakfast"));
        Engine.Run(2.1f);
        Assert.Equal(4, Goal);
        Engine.Run(3.5f);

        Use(G("BBQGrill"));
        Assert.Equal("place meat on bbq grill", Say);
        Engine.Run(3.1f);
        Assert.Null(Say);
        Pick(G("Meat"));
        Pick(G("MeatSpot"));
        Assert.True(F<BBQTask>().tc.enabled);
        Assert.True(s.refs.Use.activeSelf);
        Engine.Run(3.5f);
        Assert.NotNull(G("Barbecue(Clone)"));
        Use(G("BBQGrill"));
        Assert.NotNull(G("GrillSmoke"));
        Assert.True(busy.isBusy);
        Engine.Run(3.1f);
        Assert.False(busy.isBusy);
        Engine.Run(3.5f);

        Touch(P, G("PetBowl0"));
        Assert.False(s.refs.Use.activeSelf);
        Pick(G("Meat"));
        Pick(G("PetMeatSpot"));
        Assert.True(s.refs.Use.activeSelf);
        Use(G("Grill"));
        Assert.NotNull(G("PetSmoke"));
        Engine.Run(3.1f);
        Assert.False(G("Grill").GetComponent<BoxCollider>().enabled);
        Pick(G("PlateBBQ"));
        Assert.True(F<FindPetFood>().hasPlate);
        for (int i = 0; i < 3; i++)
        {
            Use(G("PetBowl" + i));
            Assert.NotNull(G("PetBowl" + i).transform.Find("MeatCut(Clone)"));
        }
        Assert.Null(G("PlateBBQ"));
        Engine.Run(3.1f);
        End();
    }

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
        O("PanSpot", pan, 0, 0, "dropPlace");
        return mf;
    }

    void Cook(float seconds)
    {
        Use(G("CookKnob"));
        Assert.NotNull(G("Flame"));
        Engine.Run(seconds, 0.25f);
        s.Press(s.refs.Use);
        Assert.Null(G("Flame"));
    }

    [Fact]
    public void J27_MakeSoupServeItAndMakeChocolateDessert()
    {
        var soup = TaskPrefab("Soup");
        var mf = Kitchen(soup, false);
        var serve = mf.Table.transform.GetChild(0).gameObject.AddComponent<ServeDesert>();
        serve.food1 = O("Food1", mf.Table, 0, 0, null, false);
        serve.food2 = serve.food3 = serve.food1;
        var pan = mf.transform.Find("PanSpot");
        var bottle = O("WaterBottle", soup, 3, 0, "UseItem");
        bottle.AddComponent<Animator>();
        bottle.AddComponent<BoxCollider>();
        bottle.AddComponent<UseBottle>().pickpoint = bottle.transform;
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
        O("SideGlow", mf2.Table, 0, 0, null, false).transform.SetAsFirstSibling();
        foreach (var n in new[] { "sugarBowl", "saltBowl", "chcoco_powderBowl" })
            O(n, des, 1, 0, n == "sugarBowl" ? "PickupItem" : "Untagged").AddComponent<DropTask>().DropPosition = mf2.transform.Find("PanSpot");
        Play(24, null, soup, des);

        Use(G("WaterBottle"));
        Assert.True(P.GetComponent<PlayerController>().isBusy);
        Assert.True(G("WaterBottle").GetComponent<Animator>().GetBool("Use"));
        Engine.Run(4.6f);
        Assert.False(P.GetComponent<PlayerController>().isBusy);
        Assert.True(G("ChickenBowl").GetComponent<BoxCollider>().enabled);
        Assert.NotNull(G("ChickenGlow"));
        Pick(G("ChickenBowl"), false);
        Pick(G("PanSpot"));
        Assert.True(G("Egg").GetComponent<BoxCollider>().enabled);
        Pick(G("Egg"));
        Pick(G("PanSpot"));
        Assert.Null(G("Egg"));
        Cook(30f);
        Assert.Equal(0, F<MakeFoodTask>().cookedStatus);
        Assert.True(G("DinnerTable").GetComponent<BoxCollider>().enabled);
        Pick(G("soupBowl"), false);
        Pick(G("DinnerTable"));
        Assert.NotNull(G("Food1"));
        Assert.Equal("Yumm...  :D ", Say);
        Engine.Run(4f);
        Assert.NotNull(G("Dessert(Clone)"));

        Touch(P, G("saltBowl"));
        Assert.False(s.refs.PickUp.activeSelf);
        foreach (var n in new[] { "sugarBowl", "saltBowl", "chcoco_powderBowl" })
        {
            Pick(G(n), false);
            Pick(G("PanSpot"));
            Assert.Null(G(n));
        }
        Cook(10f);
        Assert.False(s.tutorials.Timer.activeSelf);
        Assert.NotNull(G("SideGlow"));
        Pick(G("chocolateBowl"), false);
        Pick(G("sidetable"));
        Assert.Null(G("SideGlow"));
        End();
    }

    [Fact]
    public void J28_WashCarLaundryStainAndWatchTv()
    {
        var car = TaskPrefab("CarWash");
        var ct = C<CleanCarTask>("Car", car, 3, 0, "UseItem");
        ct.Car = ct.gameObject;
        ct.gameObject.AddComponent<MeshRenderer>();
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
        var b = new[] { "WaterBottle", "VinegarBottle", "DetergentBottle" }.Select((n, i) => O(n, stain, 9 + i, 1.5f)).ToArray();
        foreach (var x in b) { x.AddComponent<Animator>(); x.AddComponent<BoxCollider>().enabled = false; }
        st.aa = b[0]; st.bb = b[1]; st.cc = b[2];
        st.touch = C<TouchListener>("Touch", stain);
        st.touch.machine = sm;

        var tv = TaskPrefab("WatchTv");
        var set = O("TV", tv, 3, 0, "UseItem");
        set.AddComponent<AudioSource>();
        set.AddComponent<TvTask>().TvImage = O("Screen", set, 0, 0, null, false);
        C<WatchTask>("Sofa", tv, -3, 0, "UseItem").finalposition = O("Seat", tv, -3, 1).transform;
        Play(16, null, car, laundry, stain, tv);
        var pc = P.GetComponent<PlayerController>();

        Use(G("Car"));
        Assert.Equal("Use Sponge to clean", Say);
        Pick(G("Sponge"));
        Use(G("Car"));
        Assert.NotNull(G("Foam"));
        Assert.True(pc.isBusy);
        Assert.True(P.GetComponent<Animator>().IsTriggerSet("carwash"));
        Engine.Run(6.1f);
        Assert.Null(G("Foam"));
        Assert.Same(F<CleanCarTask>().CleanMaterial, G("Car").GetComponent<MeshRenderer>().sharedMaterial);
        Engine.Run(3f);

        Use(G("Washer"));
        Assert.Equal("place Cloths in side Machine", Say);
        Pick(G("cloths"));
        Pick(G("Drum"));
        Assert.True(s.refs.Use.activeSelf);
        Engine.Run(1f);
        Assert.Null(G("cloths"));
        s.Press(s.refs.Use);
        Assert.True(F<WashTask>().Washing);
        Engine.Run(6.1f);

        Pick(G("cloths"));
        var at = P.transform.position;
        Pick(G("Door"));
        Assert.Equal("add appropriate Material inside Machine. ", Say);
        Assert.Equal(G("MachineSpot").transform.position, P.transform.position);
        Engine.Run(3f);
        var type = F<StainTask>().stainType;
        foreach (var i in new[] { type % 3, type - 1 })
        {
            Input.SetMouse(Camera.main.WorldToScreenPoint(G(b[i].name).transform.position), true);
            Engine.Step();
            Input.SetMouse(Input.mousePosition, false);
            Assert.True(G(b[i].name).GetComponent<Animator>().IsTriggerSet("Use"));
            Engine.Run(5.1f);
            Assert.Equal(i == type - 1 ? null : "Wrong material, Choose another one...", Say);
        }
        Assert.True(F<StainTask>().hasMaterial);
        Assert.Equal(at, P.transform.position);
        Use(G("Machine"));
        Engine.Run(6.1f);

        Use(G("Sofa"));
        Assert.Equal("Switch on Tv", Say);
        Use(G("TV"));
        Assert.NotNull(G("Screen"));
        Use(G("Sofa"));
        Assert.False(P.GetComponent<CharacterController>().enabled);
        Assert.True(P.GetComponent<Animator>().IsTriggerSet("sit"));
        Engine.Run(6.1f);
        Assert.True(P.GetComponent<Animator>().IsTriggerSet("stand"));
        Engine.Run(2f);
        Assert.True(P.GetComponent<CharacterController>().enabled);
        Assert.Equal(10, Goal);
        End();
    }

    [Fact]
    public void J29_AskForGroceriesBreakTheTvAndShop()
    {
        var ask = TaskPrefab("Ask");
        var at = C<AskForGroceryTask>("Family", ask);
        at.HitDist = 1.5f;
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
        var shop = C<ShoppingTask>("Note", home, 1, 0, "UseItem");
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
        var sb = C<ShoppingBasket>("shopping_basket", store, 1, 0, "PickupItem");
        sb.Items = O("Shelf", store, 0, 3, null, false);
        for (int i = 0; i < 10; i++) O((i == 4 ? "Bad" : "Good") + "Item" + i, sb.Items, i, 0, "PickupItem");
        sb.counter = O("Counter", store, -3);
        sb.counter.AddComponent<BoxCollider>().enabled = false;
        sb.counter.AddComponent<GroceryCounter>().doorway = door;
        Play(19, null, ask, home, store);

        P.transform.position = new Vector3(4.5f, 0, 0);
        Engine.Step();
        Assert.Equal("Bring steak, but do take care of budget...", Say);
        Engine.Run(2.1f);
        P.transform.position = new Vector3(-4.5f, 0, 0);
        Engine.Step();
        Assert.Equal("I want Nutella... <3", Say);
        P.transform.position = new Vector3(4.5f, 0, 0);
        Engine.Run(2.1f);
        Assert.Null(Say);
        P.transform.position = new Vector3(0, 0, 4.5f);
        Engine.Step();
        Assert.Equal("Please bring chocolates and candies... :P", Say);
        Engine.Run(2.1f);
        Assert.Equal(1, Goal);
        P.transform.position = Vector3.zero;
        Engine.Run(3.5f);

        Assert.NotNull(G("Screen"));
        Use(G("Note"));
        Dad = G("Dad");
        Until(() => Vector3.Distance(Dad.transform.position, G("Pos1").transform.position) < 0.01f);
        Touch(Dad, G("Pos1"));
        Assert.Null(G("Pos1"));
        Use(G("TvSwitch"));
        Engine.Run(1.3f);
        Assert.Null(G("Screen"));
        Assert.True(G("TvSwitch").GetComponent<Rigidbody>().useGravity);
        Engine.Run(2f);
        Until(() => Vector3.Distance(Dad.transform.position, G("Pos2").transform.position) < 0.01f);
        Touch(Dad, G("Pos2"));
        Engine.Run(2.1f);
        Assert.Equal("Oh! What happened to the TV.", Say);
        Engine.Run(3f);
        Assert.Equal("Let's go out for shopping.", Say);
        P.transform.position = new Vector3(0, 0, -6);
        Until(() => Vector3.Distance(Dad.transform.position, P.transform.position) < 0.01f);
        Touch(Dad, G("EndTask"));
        Assert.Equal(4, Goal);
        Engine.Run(3.5f);

        Touch(P, G("Doorway"));
        Pick(G("shopping_basket"));
        Assert.True(P.GetComponent<HandPosition>().basketInHand);
        for (int i = 0; i < 10; i++)
        {
            var item = G((i == 4 ? "Bad" : "Good") + "Item" + i);
            Touch(P, item);
            s.Press(s.refs.PickUp);
            Assert.Equal(G("shopping_basket").transform, item.transform.parent);
            if (i == 4) Assert.Equal("Bad choice!!  Item not required..  :(", Say);
        }
        Assert.Equal("All items purchased...  Now go back to the Counter...", Say);
        Assert.True(G("Counter").GetComponent<BoxCollider>().enabled);
        Engine.Run(30f, 0.25f);
        Touch(P, G("Doorway"));
        Touch(P, G("Doorway"));
        Assert.StartsWith("You have either not bought all items", Say);
        Touch(P, G("Counter"));
        Assert.Equal("Have a good day Ma'am... :) ", Say);
        Touch(P, G("Doorway"));
        Assert.True(P.GetComponent<PlayerController>().isBusy);
        Engine.Run(2.1f);
        Assert.Equal(7, Goal);
        End();
    }

    GameObject Dad;

    static GameObject Walker(string n, GameObject parent, float x, float z)
    {
        var g = O(n, parent, x, z);
        g.AddComponent<Animator>();
        g.AddComponent<NavMeshAgent>();
        return g;
    }

    [Fact]
    public void J30_PackTheSchoolBagAndSeeTheKidsOntoTheBus()
    {
        var am = TaskPrefab("SchoolMorning");
        var arrows = C<ArrowsController>("Arrows", am);
        arrows.Arrows = Enumerable.Range(0, 4).Select(i => O("Arrow" + i, am, 0, 0, null, i == 0)).ToArray();
        var girl = Walker("Girl", am, 3, 0);
        girl.tag = "dropPlace";
        girl.AddComponent<BoxCollider>();
        girl.AddComponent<NPCFollow>();
        var gl = girl.AddComponent<GiveLunchToChildren>();
        gl.bag = O("SchoolBag", am, 1, 0, "PickupItem");
        gl.bagPosition = O("BagSpot", girl);
        gl.waterBottle = O("WaterBottle", am, -1, 0, "PickupItem");
        gl.waterBottle.AddComponent<BoxCollider>().enabled = false;
        gl.glow = O("glow", gl.waterBottle, 0, 0, null, false);
        O("BusStop", am, 0, 20, "BusStop").AddComponent<BusStopTask>();
        var bus = C<BussMove>("Bus", am, 0, 24);
        bus.wheel = new[] { C<WheelRotate>("Wheel", bus.gameObject) };
        bus.kids = new[] { Walker("Kid1", am, 5, 5), Walker("Kid2", am, -5, 5) };
        foreach (var k in bus.kids) k.AddComponent<SchoolBusNpc>();

        var board = TaskPrefab("BoardBus");
        var sb = C<SchoolBusMove>("SchoolBus", board, 190);
        sb.transform.localEulerAngles = new Vector3(0, 90, 0);
        sb.wheel = new[] { C<WheelRotate>("Wheel", sb.gameObject) };
        O("BusDoor", sb.gameObject).AddComponent<BusStartTrigger>();
        Walker("Girl", board, 186, 0).AddComponent<NPCFollow>();
        O("LevelEndTrigger", board, 200, 3);
        Play(1, null, am, board);

        Pick(G("SchoolBag"));
        Assert.Equal(1, F<ArrowsController>().current);
        Pick(G("Girl"), false);
        Assert.Equal(G("BagSpot").transform, G("SchoolBag").transform.parent);
        Assert.NotNull(G("glow"));
        Pick(G("WaterBottle"));
        Assert.Null(G("glow"));
        Pick(G("Girl"));
        Assert.Equal(G("SchoolBag").transform, G("WaterBottle").transform.parent);
        Assert.Equal("Thanks Mom!\nYou are the best.", Say);
        Assert.Equal(3, F<ArrowsController>().current);
        Assert.Equal(4, Goal);
        P.transform.position = new Vector3(0, 0, 20);
        Until(() => new[] { "Girl", "Kid1", "Kid2" }.All(n => Vector3.Distance(G(n).transform.position, P.transform.position) < 1));
        Touch(G("Kid1"), G("BusStop"));
        Touch(G("Kid1"), G("BusStop"));
        Engine.Run(1.1f);
        Assert.False(F<BussMove>().BusMove);
        Touch(G("Kid2"), G("BusStop"));
        Engine.Run(1.2f);
        Assert.Null(G("Kid1"));
        Assert.True(G("Bus").transform.position.z > 24);
        Assert.NotEqual(Quaternion.identity, G("Wheel").transform.localRotation);
        Engine.Run(3f);
        Assert.Equal(5, Goal);
        Engine.Run(3.5f);

        Touch(G("Girl"), G("BusDoor"));
        Touch(P, G("BusDoor"));
        Assert.True(Snd.loopedSource.isPlaying);
        Until(() => !F<SchoolBusMove>().BusMove);
        Assert.True(G("SchoolBus").transform.position.x >= 195);
        Assert.False(G("Wheel").GetComponent<WheelRotate>().move);
        Assert.False(Snd.loopedSource.isPlaying);
        Assert.Equal("BUSHORNSOUND", Snd.gamePlayEffectsSource.clip.name);
        Until(() => Vector3.Distance(G("Girl").transform.position, G("LevelEndTrigger").transform.position) < 0.01f);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J31_BringTheStudyingGirlHerBookAndBag()
    {
        var t = TaskPrefab("Study");
        O("studyingGIRL", t, 3, 0, "UseItem");
        var m = C<study_level_manager>("StudyManager", t);
        m.arrows = new[] { O("BookArrow", t, 0, 0, null, false) };
        m.colliders = new[] { C<BoxCollider>("BookPlace", t, -3, 0, "dropPlace") };
        m.colliders[0].enabled = false;
        m.bagpos = O("BagPos", t, 3, 1).transform;
        m.hand_LTargetInPlayer = m.bagpos;
        O("EnglishBook", t, 1, 0, "PickupItem").AddComponent<DropTask>().DropPosition = m.colliders[0].transform;
        var bowl = O("Bowl", t, -1);
        bowl.AddComponent<BoxCollider>();
        O("glow", bowl, 0, 0, null, false);
        Play(20, null, t);

        Use(G("studyingGIRL"));
        Assert.Equal("Mom! Please give me my English Book and School Bag", Say);
        Assert.False(s.refs.Use.activeSelf);
        Assert.NotNull(G("BookArrow"));
        Assert.True(G("BookPlace").GetComponent<BoxCollider>().enabled);
        Assert.Equal(1, Goal);
        Engine.Run(3f);
        Assert.Null(Say);
        Pick(G("EnglishBook"), false);
        Assert.True(P.GetComponent<CharacterIK>().isActiveIK);
        Touch(P, G("studyingGIRL"));
        Assert.False(s.refs.Use.activeSelf);
        Pick(G("BookPlace"));
        Assert.Null(G("EnglishBook"));
        Assert.Equal("PickupItem", G("Bowl").tag);
        Assert.NotNull(G("glow"));
        Pick(G("Bowl"), false);
        Assert.Null(G("glow"));
        Assert.Equal(4, Goal);
        Use(G("studyingGIRL"));
        Assert.Equal("Thank You Mom!", Say);
        Assert.Equal(G("BagPos").transform.position, G("Bowl").transform.position);
        Assert.Equal("Untagged", G("studyingGIRL").tag);
        Assert.Equal(5, Goal);
        Engine.Run(2.1f);
        End();
    }
}
