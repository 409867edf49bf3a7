using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    /// <summary>
    /// Builds a door opener whose child "Open" marks where the door goes when opened and whose
    /// child "Close" sits at (0,0,5), the same spot where the door meshes are placed. The opener
    /// drives the mesh named by targetName at speed 2. TaskName is left empty, and the optional tag
    /// lets the caller mark an opener as a UseItem.
    /// </summary>
    static DoorOpener Door(string name, string mesh, Vector3 open, DoorOpener.DoorOpenCondition when, DoorOpener.DoorOpenType type, string tag = null)
    {
        var o = LevelScene.Obj(name, null, tag);
        var d = o.AddComponent<DoorOpener>();
        d.targetName = mesh;
        d.TaskName = "";
        d.openCondition = when;
        d.Type = type;
        d.speed = 2;
        LevelScene.Obj("Open", o).transform.position = open;
        LevelScene.Obj("Close", o).transform.position = new Vector3(0, 0, 5);
        return d;
    }

    [Fact]
    public void J09_DoorsSlideAndSwingOpen()
    {
        DoorOpener front = null, back = null, garage = null;
        GameObject slider = null;
        var s = Level(4, new[] { LevelScene.TaskPrefab("Doors") }, new[] { "Go out." }, x =>
        {
            // Both door meshes start on the shared Close point (0,0,5). Each gets a BoxCollider as
            // its doorCollider, which the test later expects to be switched off while the door
            // stands open.
            foreach (var n in new[] { "FrontDoor", "GarageDoor" })
            {
                var m = LevelScene.Obj(n);
                m.transform.position = new Vector3(0, 0, 5);
                m.AddComponent<DoorMesh>().doorCollider = m.AddComponent<BoxCollider>();
            }
            front = Door("FrontOpener", "FrontDoor", new Vector3(2, 0, 5), DoorOpener.DoorOpenCondition.Auto, DoorOpener.DoorOpenType.Slide);
            // Front and back both drive the FrontDoor mesh, in opposite directions (x = +2 and x =
            // -2), so they compete for the same door.
            back = Door("BackOpener", "FrontDoor", new Vector3(-2, 0, 5), DoorOpener.DoorOpenCondition.Auto, DoorOpener.DoorOpenType.Slide);
            // The garage door is Manual and Rotate, so touching it alone must not open it. Its
            // Open child is turned 90 degrees about y, which is the angle the mesh should swing
            // to.
            garage = Door("GarageOpener", "GarageDoor", Vector3.zero, DoorOpener.DoorOpenCondition.Manual, DoorOpener.DoorOpenType.Rotate, "UseItem");
            garage.transform.Find("Open").rotation = Quaternion.Euler(0, 90, 0);
            // The sliding door is tagged OpenItem and slides by a local offset of (0,0,1) when the
            // player touches it.
            slider = LevelScene.Obj("SlidingDoor", null, "OpenItem");
            slider.AddComponent<OpenBehaviour>().slide = new Vector3(0, 0, 1);
            Walker("Girl").AddComponent<NPCFollow>();
        });
        var door = GameObject.Find("FrontDoor").transform;
        // A plain ball entering the front trigger and the player entering the manual garage
        // trigger must both leave their doors shut after a second.
        LevelScene.Touch(LevelScene.Obj("Ball"), front.gameObject);
        LevelScene.Touch(P, garage.gameObject, true);
        Engine.Run(1f);
        Assert.Equal(new Vector3(0, 0, 5), door.position);
        Assert.False(garage.isOpen);

        // The girl follows the player and opens the back door. The door moves 2 units at speed 2,
        // so after 0.3s it is partway between 0 and -2. After 0.6s it rests at -2 with its
        // collider disabled.
        LevelScene.Touch(GameObject.Find("Girl"), back.gameObject);
        Engine.Run(0.3f);
        Assert.InRange(door.position.x, -1.9f, -0.1f);
        Engine.Run(0.3f);
        Assert.Equal(new Vector3(-2, 0, 5), door.position);
        Assert.False(door.GetComponent<BoxCollider>().enabled);
        // While the back opener holds the door at -2, the player entering the front trigger
        // neither moves the door nor marks front as open.
        LevelScene.Touch(P, front.gameObject);
        Engine.Run(1f);
        Assert.Equal(new Vector3(-2, 0, 5), door.position);
        Assert.False(front.isOpen);
        // The player leaving the front trigger closes the door back to (0,0,5), and the back
        // opener then reports closed. Entering front again now slides the door to +2.
        LevelScene.Touch(P, front.gameObject, false);
        Engine.Run(0.6f);
        Assert.Equal(new Vector3(0, 0, 5), door.position);
        Assert.False(back.isOpen);
        LevelScene.Touch(P, front.gameObject);
        Engine.Run(0.6f);
        Assert.Equal(new Vector3(2, 0, 5), door.position);

        // Pressing Use opens the garage door and hides the button at once. Within 0.6s the mesh
        // has turned to 90 degrees about y.
        s.Press(s.refs.Use);
        Assert.False(s.refs.Use.activeSelf);
        Engine.Run(0.6f);
        Assert.Equal(90f, GameObject.Find("GarageDoor").transform.eulerAngles.y, 2);

        LevelScene.Touch(P, slider);
        // Halfway through the slide, z lies between 0.4 and 0.6. A further second lands it exactly
        // on 1.
        Engine.Run(0.5f);
        Assert.InRange(slider.transform.localPosition.z, 0.4f, 0.6f);
        Engine.Run(1f);
        Assert.Equal(new Vector3(0, 0, 1), slider.transform.localPosition);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J10_WanderersWalkRunSitPatrolAndReachTheirTargets()
    {
        GameObject deer = null, cat = null, ant = null, guide = null, son = null, boy = null, kid = null, dad = null, seat = null;
        var task = LevelScene.TaskPrefab("Walk");
        // The kid is spawned under the task prefab rather than in the scene setup. It is expected
        // to end up within one unit of the player, standing still.
        Walker("Kid", task, -5).AddComponent<SchoolBusNpc>();
        var s = Level(4, new[] { task }, new[] { "Look around." }, x =>
        {
            // The deer walks toward its single point at (-10,0,20) with agent speed 0.5. By the
            // first check it has covered some distance, putting z between 3 and 6.
            deer = Walker("Deer", null, -10, 0, "NPC");
            var points = LevelScene.Obj("DeerPoints");
            LevelScene.Obj("P", points).transform.position = new Vector3(-10, 0, 20);
            var a = deer.AddComponent<AnimalBehaviour>();
            a.Walking = true;
            a.PointsArray = points.transform;
            var gp = Walker("Grandpa");
            // A sitting animal is expected to report motion 1 on its animator.
            gp.AddComponent<AnimalBehaviour>().isSitting = true;
            gp.AddComponent<LookBehaviour>();
            // The Garden tagged dropPlace is where the carried cat is put down later.
            LevelScene.Obj("Garden", null, "dropPlace");
            cat = Walker("Cat", null, 20, 0, "PickupItem");
            // The cat wanders over the navmesh within radius 4. Picking it up must disable both
            // its agent and this AI, and dropping it must restore both.
            var w = cat.AddComponent<WanderingAI>();
            w.enableNavmesh = true;
            w.wanderRadius = 4;
            ant = Walker("Ant");
            var ai = ant.AddComponent<AntAI>();
            ai.startPoint = LevelScene.Obj("AntStart").transform;
            (ai.endPoint = LevelScene.Obj("AntEnd").transform).position = new Vector3(0, 0, 2);
            guide = Walker("Guide", null, 30);
            guide.AddComponent<AudioSource>();
            // The guide walks through (30,0,3) and then (33,0,3). By the checks it stands on the
            // last point with motion 0 and its audio playing.
            guide.AddComponent<NpcWalk>().Positions = new[] { new Vector3(30, 0, 3), new Vector3(33, 0, 3) }
                .Select(v => { var t = LevelScene.Obj("W").transform; t.position = v; return t; }).ToArray();
            son = Walker("Son", null, 0, -6);
            son.AddComponent<BookFind>().Target = LevelScene.Obj("Father").transform;
            boy = Walker("Boy", null, 0, -40);
            // The boy shares the son's Father target. He is active at first, turns inactive within
            // 3s, and the fire line then appears in the tutorial dialog.
            boy.AddComponent<BoyFire>().Target = son.GetComponent<BookFind>().Target;
            LevelScene.Obj("BusStop", null, "BusStop").AddComponent<BusStopTask>();
            dad = Walker("Dad", null, 5);
            seat = LevelScene.Obj("Seat");
            seat.transform.position = new Vector3(5, 0, 4);
            seat.transform.eulerAngles = new Vector3(0, 180, 0);
            // The seat at (5,0,4) faces y = 180. After WalkToTVLoudge the dad must stand exactly
            // on it, turned to 180, with the sit trigger set and the agent disabled.
            dad.AddComponent<PresentsTaskNPC>().target = seat.transform;
        });
        var tutor = s.tutorials;
        var deerNav = deer.GetComponent<NavMeshAgent>();
        Assert.Equal(0.5f, deerNav.speed);
        Assert.Equal(new Vector3(-10, 0, 20), deerNav.destination);
        Assert.InRange(deer.transform.position.z, 3f, 6f);
        // Player contact makes the deer run: the Run trigger is set and the speed rises to 3.
        // Leaving restores 0.5.
        LevelScene.Touch(P, deer);
        Assert.True(deer.GetComponent<Animator>().IsTriggerSet("Run"));
        Assert.Equal(3f, deerNav.speed);
        LevelScene.Touch(P, deer, false);
        Assert.Equal(0.5f, deerNav.speed);
        var gp = GameObject.Find("Grandpa");
        Assert.Equal(1f, gp.GetComponent<Animator>().GetFloat("motion"));
        Assert.Equal(0f, son.GetComponent<Animator>().GetFloat("motion"));
        Assert.Equal(0f, guide.GetComponent<Animator>().GetFloat("motion"));
        Assert.Equal(new Vector3(33, 0, 3), guide.transform.position);
        Assert.True(guide.GetComponent<AudioSource>().isPlaying);
        Assert.True(boy.GetComponent<BoyFire>().active);
        Engine.Run(3f);
        Assert.False(boy.GetComponent<BoyFire>().active);
        Assert.True(tutor.Dialog.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal("There is fire in the kitchen", tutor.Dialog_Text.text);
        // Touching the son replaces the fire message with his book request.
        LevelScene.Touch(P, son);
        Assert.Equal("Can You find me History Book Father", tutor.Dialog_Text.text);

        kid = GameObject.Find("Kid");
        Assert.InRange(Vector3.Distance(kid.transform.position, P.transform.position), 0f, 1f);
        Assert.Equal(0f, kid.GetComponent<Animator>().GetFloat("motion"));
        // The kid touches the bus stop twice, but the stop counts it once and the kid's
        // SchoolBusNpc goes inactive.
        for (int i = 0; i < 2; i++) LevelScene.Touch(kid, GameObject.Find("BusStop"));
        Assert.Equal(1, Object.FindObjectOfType<BusStopTask>().Kids);
        Assert.False(kid.GetComponent<SchoolBusNpc>().active);

        var zs = Enumerable.Range(0, 40).Select(i => { Engine.Step(); return ant.transform.position.z; }).ToList();
        Assert.True(zs.Min() < 0.5f && zs.Max() > 1.5f);
        // A spray particle hitting the ant removes it by the next step.
        ant.SendMessage("OnParticleCollision", LevelScene.Obj("Spray"));
        Engine.Step();
        Assert.Null(GameObject.Find("Ant"));

        dad.GetComponent<PresentsTaskNPC>().WalkToTVLoudge();
        Engine.Run(2f);
        Assert.True(dad.GetComponent<PresentsTaskNPC>().reached);
        Assert.Equal(seat.transform.position, dad.transform.position);
        Assert.Equal(180f, dad.transform.eulerAngles.y, 2);
        Assert.True(dad.GetComponent<Animator>().IsTriggerSet("sit"));
        Assert.False(dad.GetComponent<NavMeshAgent>().enabled);
        var look = gp.GetComponent<LookBehaviour>();
        // Exit and enter are repeated up to 40 times, stopping as soon as look turns true.
        // Grandpa's gaze is checked only after that.
        for (int i = 0; i < 40 && !look.look; i++) { LevelScene.Touch(gp, deer, false); LevelScene.Touch(gp, deer); }
        Assert.Equal(deer.transform, look.target);
        // Once the deer is the look target, the IK pass sets look-at weight 0.5 and aims two units
        // above the deer.
        gp.SendMessage("OnAnimatorIK", 0);
        Assert.Equal(0.5f, gp.GetComponent<Animator>().lookAtWeight);
        Assert.Equal(deer.transform.position + new Vector3(0, 2, 0), gp.GetComponent<Animator>().lookAtPosition);

        var catNav = cat.GetComponent<NavMeshAgent>();
        var d0 = catNav.destination;
        Engine.Run(3f);
        // Within 3s the wandering cat picks a new destination. After it is dropped, a second of
        // running must move it again.
        Assert.NotEqual(d0, catNav.destination);
        PickUpOrDrop(cat);
        Assert.False(catNav.enabled || cat.GetComponent<WanderingAI>().enabled);
        Assert.Equal(P.GetComponent<HandPosition>().RightHand, cat.transform.parent);
        d0 = cat.transform.position;
        PickUpOrDrop("Garden");
        Assert.Null(cat.transform.parent);
        Assert.True(catNav.enabled && cat.GetComponent<WanderingAI>().enabled);
        Engine.Run(1f);
        Assert.NotEqual(d0, cat.transform.position);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J11_GuidanceArrowsFollowTheSteps()
    {
        var task = LevelScene.TaskPrefab("Feed");
        // Teddy is picked up and Bowl and Cup are used. The step list is Teddy, Bowl, Dish, so Cup
        // is not one of the listed steps.
        LevelScene.Obj("Teddy", task, "PickupItem");
        LevelScene.Obj("Bowl", task, "UseItem");
        LevelScene.Obj("Cup", task, "UseItem");
        ArrowsController arrows = null;
        ArrowDirection carArrow = null;
        Transform[] spots = null;
        var s = BuildLevel(0, new[] { task }, new[] { "Feed the dog." }, x =>
        {
            spots = new[] { new Vector3(10, 0, 0), new Vector3(0, 0, -10) }.Select(v => { var t = LevelScene.Obj("Spot").transform; t.position = v; return t; }).ToArray();
            x.targets.targets = spots;
            LevelScene.Obj("Steps").AddComponent<Level13Manager>().steps = new[] { "Teddy", "Bowl", "Dish" };
            arrows = LevelScene.Obj("Arrows").AddComponent<ArrowsController>();
            // Only the first of the three step arrows starts active. Finishing a step moves the
            // active flag one place along.
            arrows.Arrows = new[] { true, false, false }.Select(a => LevelScene.Obj("Arrow", null, null, a)).ToArray();
            var car = LevelScene.Obj("CarArrow");
            // The car arrow sits 2 units up and points at (10,0,0), yet its forward must be
            // exactly (1,0,0), so the height difference is dropped.
            car.transform.position = new Vector3(0, 2, 0);
            carArrow = car.AddComponent<ArrowDirection>();
            carArrow.Target = spots[0];
            var gate = LevelScene.Obj("Gate").AddComponent<ArrowTargets>();
            gate.arrowDir = carArrow;
            // The gate hands the car arrow its Next spot, (0,0,-10), when the right vehicle
            // passes.
            gate.Next = spots[1];
        });
        // The player's guide arrow is still hidden at 2s and shown by 9s, with no target until a
        // step is done.
        Engine.Run(2f);
        Assert.False(s.arrow.activeSelf);
        Engine.Run(7f);
        Assert.True(s.arrow.activeSelf);
        var dir = s.arrow.GetComponent<DirectionalArrowController>();
        Assert.Null(dir.target);

        // Picking up Teddy advances the step arrows. The guide arrow then targets spot (10,0,0)
        // and faces +x.
        PickUpOrDrop("Teddy");
        Assert.Equal(new[] { false, true, false }, arrows.Arrows.Select(a => a.activeSelf));
        Assert.Equal(spots[0], dir.target);
        Assert.True(new Vector3(1, 0, 0) == s.arrow.transform.forward);
        foreach (var use in new[] { "Cup", "Bowl" })
        {
            Use(use);
            Engine.Step();
        }
        // After Cup and Bowl are used, the target is spot (0,0,-10), so the flat forward becomes
        // (0,0,-1).
        Assert.Equal(spots[1], dir.target);
        Assert.True(new Vector3(0, 0, -1) == s.arrow.transform.forward);

        Assert.True(new Vector3(1, 0, 0) == carArrow.transform.forward);
        // A vehicle named "Bus" leaves the car arrow's target unchanged. Only "Dodge_car(Clone)"
        // switches it to the gate's Next spot.
        LevelScene.Touch(LevelScene.Obj("Bus"), GameObject.Find("Gate"));
        Engine.Step();
        Assert.Equal(spots[0], carArrow.Target);
        LevelScene.Touch(LevelScene.Obj("Dodge_car(Clone)"), GameObject.Find("Gate"));
        Engine.Step();
        Assert.True(new Vector3(0, 0, -1) == carArrow.transform.forward);
        Assert.Empty(Engine.Exceptions);

        // With nothing but LevelTargets, the arrow the player brings is handed the first target.
        Engine.Reset();
        BuildLevel(4, new[] { LevelScene.TaskPrefab("Walk") }, new[] { "Go." }, x =>
        {
            // The arrow is parented to the player prefab, so it reaches the scene with the player
            // rather than on its own.
            x.arrow.transform.SetParent(x.playerPrefab.transform, false);
            x.targets.targets = new[] { O("Gate", null, 0, -10).transform };
        });
        Engine.Run(1.2f);
        dir = Find<DirectionalArrowController>();
        Assert.Equal(F("Gate").transform, dir.target);
        // The gate lies at z = -10 from the arrow, so the arrow turns to face straight down -z.
        Assert.True(new Vector3(0, 0, -1) == dir.transform.forward);
    }
}
