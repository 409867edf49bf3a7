using UnityEngine;
using UnityEngine.UI;
using Xunit;
using S = LevelScene;

static class T4
{
    public static GameObject P { get { return S.Player; } }
    public static GameObject O(string name, GameObject parent, string tag = null, bool active = true, float x = 0)
    {
        var g = S.Obj(name, parent, tag, active);
        g.transform.localPosition = new Vector3(x, 0, 0);
        return g;
    }
    public static T C<T>(string name, GameObject parent, string tag = null, float x = 0) where T : Component { return O(name, parent, tag, true, x).AddComponent<T>(); }
    public static void Objectives(S s, int level, params string[] texts)
    {
        s.objectives.levels = new ObjectiveManager.LevelObjectives[level + 1];
        s.objectives.levels[level] = new ObjectiveManager.LevelObjectives { objectives = texts };
    }
    public static void Pick(S s, string item)
    {
        S.Touch(P, GameObject.Find(item));
        s.Press(s.refs.PickUp);
        P.SendMessage("PickInHand");
        Engine.Run(1.2f);
    }
    public static void Use(S s, GameObject target)
    {
        S.Touch(P, target);
        s.Press(s.refs.Use);
    }
    public static void Hit(GameObject g, int n) { for (int i = 0; i < n; i++) g.SendMessage("OnParticleCollision", P); }
    public static string Dialog(S s) { return s.tutorials.Dialog.transform.GetChild(0).gameObject.activeSelf ? s.tutorials.Dialog_Text.text : null; }
    public static string Objective(S s) { return s.objectives.objectiveText.text; }
    public static Image Bar() { return GameObject.Find("FillBarFlies").GetComponent<Image>(); }
    public static void FillBar(S s) { S.Obj("FillBarFlies", s.refs.gameObject).AddComponent<Image>(); }
}

public class HazardTests : GameTest
{
    static S Fires()
    {
        var kitchen = S.TaskPrefab("KitchenFire");
        var boy = T4.O("Boy", kitchen, null, true, -12);
        boy.AddComponent<Animator>();
        boy.AddComponent<NavMeshAgent>().speed = 1;
        boy.AddComponent<BoyFire>().Target = kitchen.transform;
        var door = T4.C<OpenBehaviour>("SlidingDoor", kitchen);
        door.slide = Vector3.right;
        var task = T4.C<FireTask>("Fire", kitchen, "UseItem", 3);
        task.slidingDoor = door.gameObject;
        task.fire = T4.O("Flames", task.gameObject);
        task.finalposition = T4.O("FirePos", kitchen, null, true, 2).transform;
        T4.O("Foam", T4.O("fireextinguisher", kitchen, "PickupItem"), null, false);

        var moving = S.TaskPrefab("MovingFire");
        var spray = T4.C<MorteinController>("Spray", moving, "PickupItem");
        spray.spray = spray.gameObject.AddComponent<ParticleSystem>();
        var m = T4.C<Level10Manager>("BigFire", moving);
        m.fire = m.gameObject.AddComponent<ParticleSystem>();
        m.fire.Play();
        m.fire2 = T4.O("Spread", moving, null, false);
        m.target = T4.O("Door", moving, null, true, 20).transform;
        m.MovingFire = T4.C<NavMeshAgent>("Flame", moving);
        m.MovingFire.speed = 1;
        var mf = m.MovingFire.gameObject.AddComponent<MovingFireCollision>();
        mf.fire = m;
        mf.fireParticle = mf.gameObject.AddComponent<ParticleSystem>();
        m.SprayPoint = T4.O("Point", moving, "SprayPoint").AddComponent<BoxCollider>();
        m.SprayPoint.enabled = false;
        m.mortein = spray;
        m.finalCam = T4.O("Cam", moving).transform;
        m.finalCamPos = T4.O("CamPos", moving, null, true, 5).transform;
        var s = Level(10, new[] { kitchen, moving }, new[] { "Put out the fire.", "Stop the fire." }, x =>
        {
            T4.FillBar(x);
            T4.Objectives(x, 10, "Find the extinguisher", "Put out the fire", "Find the spray", "Stop the fire", "Put out the big fire", "Done");
        });
        return s;
    }

    [Fact]
    public void J19_FiresPutOutWithExtinguisherAndSpray()
    {
        var s = Fires();
        Assert.Null(T4.Dialog(s));
        Assert.Equal(1f, GameObject.Find("SlidingDoor").transform.localPosition.x, 2);
        Engine.Run(1.5f);
        Assert.Equal("There is fire in the kitchen", T4.Dialog(s));
        Engine.Run(3f);
        Assert.Null(T4.Dialog(s));

        T4.Pick(s, "fireextinguisher");
        Assert.Equal("Put out the fire", T4.Objective(s));
        T4.Use(s, GameObject.Find("Fire"));
        Assert.True(GameObject.Find("Foam").activeSelf);
        Assert.Equal(2f, T4.P.transform.position.x, 2);
        Engine.Run(6.1f);
        Assert.Null(GameObject.Find("Flames"));
        Assert.Equal("Find the spray", T4.Objective(s));
        Engine.Run(6.2f);
        Assert.NotNull(GameObject.Find("MovingFire(Clone)"));
        Assert.Equal("Spreading Fire", s.refs.BarText.text);

        T4.Pick(s, "Spray");
        T4.Use(s, GameObject.Find("Point"));
        var flame = GameObject.Find("Flame");
        T4.Hit(flame, 25);
        Assert.Equal(0.5f, T4.Bar().fillAmount, 3);
        T4.Hit(flame, 25);
        Engine.Run(0.2f);
        Assert.Null(GameObject.Find("Flame"));
        Assert.Equal("Big Fire", s.refs.BarText.text);
        Assert.Equal("Put out the big fire", T4.Objective(s));
        var big = GameObject.Find("BigFire");
        Assert.True(big.GetComponent<Level10Manager>().SprayPoint.enabled);
        T4.Hit(big, 150);
        Assert.False(big.GetComponent<ParticleSystem>().isPlaying);
        Engine.Run(6.5f);
        Assert.True(s.completePanel.activeSelf);
        Assert.False(s.tutorials.Insects.activeSelf);
        Assert.Empty(Engine.Exceptions);

        Engine.Reset();
        s = Fires();
        s.quest.TaskComplete();
        Engine.Run(30f);
        Assert.True(GameObject.Find("Spread").activeSelf);
        Assert.True(s.failPanel.activeSelf);
        Assert.False(s.completePanel.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J20_InsectsSprayedAndAntsKilled()
    {
        var bugs = S.TaskPrefab("Insects");
        var spray = T4.C<MorteinController>("Spray", bugs, "PickupItem");
        spray.spray = spray.gameObject.AddComponent<ParticleSystem>();
        T4.O("sprayPoint", bugs);
        KillInsects a = null, b;
        for (int i = 0; i < 2; i++)
        {
            b = T4.C<KillInsects>("Spot" + i, bugs);
            b.fly = T4.C<ParticleSystem>("Fly", b.gameObject);
            b.cockroch = T4.C<ParticleSystem>("Roach", b.gameObject);
            b.fly.Play();
            b.glow = T4.O("glow", b.gameObject);
            b.mortein = spray;
            if (a != null) { a.Insects = b; b.Insects = a; }
            a = b;
        }
        var ants = S.TaskPrefab("Ants");
        T4.C<AntInfestation>("Ants", ants);
        T4.O("BugKillerSpray", ants, "PickupItem");
        for (int i = 1; i <= 3; i++)
        {
            var g = T4.O("AntsPosition" + i, ants, "UseItem", true, i);
            for (int c = 0; c < 4; c++) T4.C<ParticleSystem>("Ant" + c, g);
        }
        var ant = T4.C<AntAI>("Ant", ants);
        ant.gameObject.AddComponent<NavMeshAgent>().speed = 1;
        ant.startPoint = T4.O("Start", ants).transform;
        ant.endPoint = T4.O("End", ants, null, true, 2).transform;
        var s = Level(14, new[] { bugs, ants }, new[] { "Kill the insects.", "Kill the ants." }, x =>
        {
            T4.FillBar(x);
            T4.Objectives(x, 14, "Find the spray", "Spray", "Ants 1", "Ants 2", "Ants 3", "Done");
        });
        Assert.True(s.tutorials.Insects.activeSelf);
        T4.Pick(s, "Spray");
        T4.Use(s, GameObject.Find("sprayPoint"));
        Assert.True(spray = GameObject.Find("Spray").GetComponent<MorteinController>());
        Assert.True(spray.spray.isPlaying);
        Assert.True(T4.P.GetComponent<PlayerController>().isBusy);
        T4.P.SendMessage("SetPosition", "Spray2");
        Assert.False(spray.spray.isPlaying);
        Assert.False(T4.P.GetComponent<PlayerController>().isBusy);
        a = GameObject.Find("Spot0").GetComponent<KillInsects>();
        b = GameObject.Find("Spot1").GetComponent<KillInsects>();
        T4.Hit(a.gameObject, 120);
        T4.Hit(b.gameObject, 150);
        Assert.Equal(0.5f, T4.Bar().fillAmount, 3);
        T4.Hit(b.gameObject, 50);
        Assert.False(b.fly.isPlaying);
        T4.Hit(b.gameObject, 100);
        Assert.False(b.glow.activeSelf);
        Assert.Equal(0.4f, T4.Bar().fillAmount, 3);
        Engine.Run(4f);
        Assert.NotNull(GameObject.Find("Insects(Clone)"));
        T4.Hit(a.gameObject, 180);
        Engine.Run(3.2f);
        Assert.False(s.tutorials.Insects.activeSelf);
        Engine.Run(3.2f);
        Assert.NotNull(GameObject.Find("Ants(Clone)"));
        Engine.Run(4f);

        ant = GameObject.Find("Ant").GetComponent<AntAI>();
        int turns = 0, f = 0;
        for (bool far = ant.transform.position.x > 1; turns < 3 && f++ < 200; Engine.Step())
            if (far != ant.transform.position.x > 1) { far = !far; turns++; }
        Assert.Equal(3, turns);
        T4.Hit(ant.gameObject, 1);
        Engine.Run(0.1f);
        Assert.Null(GameObject.Find("Ant"));

        T4.Use(s, GameObject.Find("AntsPosition1"));
        Assert.Equal("Find the bug spray first.", T4.Dialog(s));
        Engine.Run(3.1f);
        Assert.Null(T4.Dialog(s));
        Assert.NotNull(GameObject.Find("AntsPosition1"));
        T4.Pick(s, "BugKillerSpray");
        for (int i = 1; i <= 3; i++)
        {
            var g = GameObject.Find("AntsPosition" + i);
            T4.Use(s, g);
            Assert.Equal(Color.red, g.transform.GetChild(3).GetComponent<ParticleSystem>().startColor);
            Assert.False(s.completePanel.activeSelf);
            Engine.Run(2.1f);
            Assert.Null(GameObject.Find("AntsPosition" + i));
            Assert.False(s.refs.Use.activeSelf);
            Assert.Equal(i < 3 ? "Ants " + (i + 1) : "Done", T4.Objective(s));
        }
        Engine.Run(2f);
        Assert.True(s.completePanel.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }
}
