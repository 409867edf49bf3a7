/*
 * Plays two hazard levels through the test engine: a kitchen fire followed by a moving fire (level
 * 10), and an insect-spraying task followed by an ant infestation (level 14). Each test builds its
 * task prefabs from plain GameObjects and fills in the component fields those tasks read. It then
 * starts the level with a fill-bar image and objective texts, advances simulated time with
 * Engine.Run, and checks dialog, objective, bar fill and which objects still exist. Particle
 * damage comes from sending OnParticleCollision messages, counted per hit.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using S = LevelScene;

public class HazardTests : GameTest
{
    /// <summary>
    /// Sends the collision message n times with the same argument, so a test can reach a damage
    /// threshold with an exact number of hits.
    /// </summary>
    static void Hit(GameObject g, int n) { for (int i = 0; i < n; i++) g.SendMessage("OnParticleCollision", P); }
    /// <summary>
    /// Looks the bar up by name on every call, so it only works after FillBar has created it for
    /// the current scene.
    /// </summary>
    static Image Bar() { return GameObject.Find("FillBarFlies").GetComponent<Image>(); }
    /// <summary>
    /// Creates FillBarFlies under the scene's refs object and gives it an Image, so that Bar can
    /// find it by the same name and read fillAmount.
    /// </summary>
    static void FillBar(S s) { S.Obj("FillBarFlies", s.refs.gameObject).AddComponent<Image>(); }

    /// <summary>
    /// Builds and starts the level-10 scene from a KitchenFire prefab and a MovingFire prefab. J19
    /// calls it again after Engine.Reset to get a fresh scene for the failure path.
    /// </summary>
    S Fires()
    {
        var kitchen = S.TaskPrefab("KitchenFire");
        var boy = O("Boy", kitchen, -12);
        boy.AddComponent<Animator>();
        boy.AddComponent<NavMeshAgent>().speed = 1;
        boy.AddComponent<BoyFire>().Target = kitchen.transform;
        var door = Add<OpenBehaviour>("SlidingDoor", kitchen);
        // The door slides along +x, and the test expects its local x to be 1 right after the level
        // starts.
        door.slide = Vector3.right;
        var task = Add<FireTask>("Fire", kitchen, 3, tag: "UseItem");
        task.slidingDoor = door.gameObject;
        task.fire = O("Flames", task.gameObject);
        // FirePos sits at x = 2, and after the fire is used the test expects P's x position to be
        // 2.
        task.finalposition = O("FirePos", kitchen, 2).transform;
        // The extinguisher carries an inactive Foam child, which the test expects to be active
        // once the fire is used.
        O("Foam", O("fireextinguisher", kitchen, tag: "PickupItem"), active: false);

        var moving = S.TaskPrefab("MovingFire");
        var spray = Add<MorteinController>("Spray", moving, tag: "PickupItem");
        spray.spray = spray.gameObject.AddComponent<ParticleSystem>();
        var m = Add<Level10Manager>("BigFire", moving);
        m.fire = m.gameObject.AddComponent<ParticleSystem>();
        // The big fire starts playing, and the success path expects it to stop after 150 hits.
        m.fire.Play();
        m.fire2 = O("Spread", moving, active: false);
        m.target = O("Door", moving, 20).transform;
        // The moving flame is the NavMeshAgent on Flame. Its MovingFireCollision points back to
        // the manager, which is why the hits on Flame register on the manager's bar.
        m.MovingFire = Add<NavMeshAgent>("Flame", moving);
        m.MovingFire.speed = 1;
        var mf = m.MovingFire.gameObject.AddComponent<MovingFireCollision>();
        mf.fire = m;
        mf.fireParticle = mf.gameObject.AddComponent<ParticleSystem>();
        O("sprayPoint", mf.gameObject);
        // The spray point starts disabled, and the test expects it to be enabled once Flame is
        // gone. Only then does Use("Point") aim at the big fire.
        m.SprayPoint = O("Point", moving, tag: "SprayPoint").AddComponent<BoxCollider>();
        m.SprayPoint.enabled = false;
        m.mortein = spray;
        m.finalCam = O("Cam", moving).transform;
        m.finalCamPos = O("CamPos", moving, 5).transform;
        // The callback adds the fill bar and six objective strings before play starts.
        var s = Level(10, new[] { kitchen, moving }, new[] { "Put out the fire.", "Stop the fire." }, x =>
        {
            FillBar(x);
            SetObjectives(x, 10, "Find the extinguisher", "Put out the fire", "Find the spray", "Stop the fire", "Put out the big fire", "Done");
        });
        return s;
    }

    [Fact]
    public void J19_FiresPutOutWithExtinguisherAndSpray()
    {
        // Success path: the kitchen dialog appears at 1.5 seconds and is gone 3 seconds later.
        var s = Fires();
        Assert.Null(Dialog);
        Assert.Equal(1f, GameObject.Find("SlidingDoor").transform.localPosition.x, 2);
        Engine.Run(1.5f);
        Assert.Equal("There is fire in the kitchen", Dialog);
        Engine.Run(3f);
        Assert.Null(Dialog);

        PickUpOrDrop("fireextinguisher");
        Assert.Equal("Put out the fire", Objective);
        Use("Fire");
        Assert.True(GameObject.Find("Foam").activeSelf);
        Assert.Equal(2f, P.transform.position.x, 2);
        // 6.1 seconds after using the extinguisher, Flames is destroyed and the objective moves on
        // to finding the spray. After another 6.2 seconds the MovingFire clone is present and the
        // bar is retitled.
        Engine.Run(6.1f);
        Assert.Null(GameObject.Find("Flames"));
        Assert.Equal("Find the spray", Objective);
        Engine.Run(6.2f);
        Assert.NotNull(GameObject.Find("MovingFire(Clone)"));
        Assert.Equal("Spreading Fire", s.refs.BarText.text);

        PickUpOrDrop("Spray");
        Use("sprayPoint");
        Assert.True(GameObject.Find("Spray").GetComponent<ParticleSystem>().isPlaying);
        var flame = GameObject.Find("Flame");
        // Each hit on Flame moves the bar by 0.02: 25 hits give 0.5. After 25 more, Flame is gone
        // within 0.2 seconds and the bar switches to the big fire.
        Hit(flame, 25);
        Assert.Equal(0.5f, Bar().fillAmount, 3);
        Hit(flame, 25);
        Engine.Run(0.2f);
        Assert.Null(GameObject.Find("Flame"));
        Assert.Equal("Big Fire", s.refs.BarText.text);
        Assert.Equal("Put out the big fire", Objective);
        var big = GameObject.Find("BigFire");
        Assert.True(big.GetComponent<Level10Manager>().SprayPoint.enabled);
        Use("Point");
        // 150 hits stop the big fire's particle system, and the complete panel shows after 6.5
        // seconds.
        Hit(big, 150);
        Assert.False(big.GetComponent<ParticleSystem>().isPlaying);
        Engine.Run(6.5f);
        Assert.True(s.completePanel.activeSelf);
        Assert.False(s.tutorials.Insects.activeSelf);
        Assert.Empty(Engine.Exceptions);

        // Failure path: in a fresh scene, quest.TaskComplete finishes the kitchen task without
        // using the extinguisher. With nobody spraying for 30 seconds, Spread becomes active and
        // only the fail panel shows.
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
        var spray = Add<MorteinController>("Spray", bugs, tag: "PickupItem");
        spray.spray = spray.gameObject.AddComponent<ParticleSystem>();
        O("sprayPoint", bugs);
        // Builds two linked spots. On the second pass, a is Spot0 and b is Spot1, and each gets
        // the other as Insects.
        KillInsects a = null, b;
        for (int i = 0; i < 2; i++)
        {
            b = Add<KillInsects>("Spot" + i, bugs);
            b.fly = Add<ParticleSystem>("Fly", b.gameObject);
            b.cockroch = Add<ParticleSystem>("Roach", b.gameObject);
            b.fly.Play();
            b.glow = O("glow", b.gameObject);
            b.mortein = spray;
            if (a != null) { a.Insects = b; b.Insects = a; }
            a = b;
        }
        var ants = S.TaskPrefab("Ants");
        Add<AntInfestation>("Ants", ants);
        O("BugKillerSpray", ants, tag: "PickupItem");
        // Three ant spots at x = 1, 2, 3, each with four ant particle systems. Child index 3, the
        // last one, is the one whose color is checked later.
        for (int i = 1; i <= 3; i++)
        {
            var g = O("AntsPosition" + i, ants, i, tag: "UseItem");
            for (int c = 0; c < 4; c++) Add<ParticleSystem>("Ant" + c, g);
        }
        var ant = Add<AntAI>("Ant", ants);
        ant.gameObject.AddComponent<NavMeshAgent>().speed = 1;
        ant.startPoint = O("Start", ants).transform;
        ant.endPoint = O("End", ants, 2).transform;
        var s = Level(14, new[] { bugs, ants }, new[] { "Kill the insects.", "Kill the ants." }, x =>
        {
            FillBar(x);
            SetObjectives(x, 14, "Find the spray", "Spray", "Ants 1", "Ants 2", "Ants 3", "Done");
        });
        // The insect tutorial is visible from the start and hides only after both spots are
        // cleared.
        Assert.True(s.tutorials.Insects.activeSelf);
        PickUpOrDrop("Spray");
        Use("sprayPoint");
        // The assignment inside Assert.True fetches the controller again and relies on Unity's
        // implicit bool conversion, so it fails if Spray was destroyed.
        Assert.True(spray = GameObject.Find("Spray").GetComponent<MorteinController>());
        Assert.True(spray.spray.isPlaying);
        Assert.True(P.GetComponent<PlayerController>().isBusy);
        // SetPosition with "Spray2" stops the spray particles and clears isBusy again.
        P.SendMessage("SetPosition", "Spray2");
        Assert.False(spray.spray.isPlaying);
        Assert.False(P.GetComponent<PlayerController>().isBusy);
        a = GameObject.Find("Spot0").GetComponent<KillInsects>();
        b = GameObject.Find("Spot1").GetComponent<KillInsects>();
        // Observed sequence: 120 hits on Spot0 and 150 on Spot1 give a bar of 0.5. Fifty more on
        // Spot1 stop its flies, and 100 more hide its glow with the bar at 0.4.
        Hit(a.gameObject, 120);
        Hit(b.gameObject, 150);
        Assert.Equal(0.5f, Bar().fillAmount, 3);
        Hit(b.gameObject, 50);
        Assert.False(b.fly.isPlaying);
        Hit(b.gameObject, 100);
        Assert.False(b.glow.activeSelf);
        Assert.Equal(0.4f, Bar().fillAmount, 3);
        Engine.Run(4f);
        Assert.NotNull(GameObject.Find("Insects(Clone)"));
        // 180 further hits on Spot0 finish the spray task. The tutorial hides after 3.2 seconds
        // and the Ants clone appears after another 3.2.
        Hit(a.gameObject, 180);
        Engine.Run(3.2f);
        Assert.False(s.tutorials.Insects.activeSelf);
        Engine.Run(3.2f);
        Assert.NotNull(GameObject.Find("Ants(Clone)"));
        Engine.Run(4f);

        ant = GameObject.Find("Ant").GetComponent<AntAI>();
        // Counts how often the ant crosses x = 1 while moving between Start (x = 0) and End (x =
        // 2), for at most 200 steps. Three crossings show that it patrols back and forth rather
        // than stopping at End.
        int turns = 0, f = 0;
        for (bool far = ant.transform.position.x > 1; turns < 3 && f++ < 200; Engine.Step())
            if (far != ant.transform.position.x > 1) { far = !far; turns++; }
        Assert.Equal(3, turns);
        // A single hit removes the ant within 0.1 seconds.
        Hit(ant.gameObject, 1);
        Engine.Run(0.1f);
        Assert.Null(GameObject.Find("Ant"));

        // Using a spot before holding BugKillerSpray only shows a hint for about three seconds and
        // leaves the spot in place.
        Use("AntsPosition1");
        Assert.Equal("Find the bug spray first.", Dialog);
        Engine.Run(3.1f);
        Assert.Null(Dialog);
        Assert.NotNull(GameObject.Find("AntsPosition1"));
        PickUpOrDrop("BugKillerSpray");
        // For each spot: using it turns child 3's start color red and the level stays incomplete.
        // After 2.1 seconds the spot is destroyed, the Use button is hidden, and the objective
        // moves to the next spot, or to Done after the third.
        for (int i = 1; i <= 3; i++)
        {
            var g = GameObject.Find("AntsPosition" + i);
            Use(g);
            Assert.Equal(Color.red, g.transform.GetChild(3).GetComponent<ParticleSystem>().startColor);
            Assert.False(s.completePanel.activeSelf);
            Engine.Run(2.1f);
            Assert.Null(GameObject.Find("AntsPosition" + i));
            Assert.False(s.refs.Use.activeSelf);
            Assert.Equal(i < 3 ? "Ants " + (i + 1) : "Done", Objective);
        }
        AssertLevelCompletes(2f);
    }
}
