/*
 * Plays the winter levels through T3Test. These are growing and decorating a snowman, a snowball
 * fight won or lost against three boys, neighbours who each ask for an item, a family watching TV
 * before gifts are placed, and five items carried to marked spots. Task builds a level's task
 * object in its first callback and adjusts the scene in an optional second one. Fight and
 * Neighbours share that setup between the tests that follow them. Drag, BoyHits and Key each fake
 * one input or animation event by sending Unity messages directly, and where needed step the
 * engine once so the result lands before the next assert.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WinterTests : T3Test
{
    [Fact]
    public void J15_SnowmanGrownThenDecorated()
    {
        Task(6, t =>
        {
            var m = t.AddComponent<Level6Manager>();
            t.AddComponent<LevelTargets>().targets = new Transform[0];
            m.SnowCam = O("SnowCamPos", t).transform;
            m.boyPos = O("BoyPos", t).transform;
            m.boyPos.position = new Vector3(1, 0, 1);
            m.snowball = Engine.Prefab(new GameObject("Snowball"));
            m.snowmanPos = O("SnowmanPos", t);
            m.snowmanPos.AddComponent<BoxCollider>();
            m.snowPos = O("SnowPos", t);
            m.snow1 = O("Snow1", t, active: false);
            m.snow2 = O("Snow2", t, active: false);
            m.correct = O("Correct", t).AddComponent<ParticleSystem>();
            m.minigame = O("Decorate", t, active: false);
            m.minigame.transform.position = new Vector3(3, 0, 0);
            var cam = Cam(t, Vector3.zero, Quaternion.identity);
            // Each decoration starts at local x equal to its index and has its goal at x = -2 +
            // index, so Hat aims for -2 and Nose for -1. With max at 0.5, a drop 0.2 from the goal
            // succeeds, while the hat drop at (0, 0, 5), about 2.8 away, returns it to its start.
            m.UIItems = new[] { "Hat", "Nose" }.Select((n, i) =>
            {
                var d = O(n, m.minigame).AddComponent<TouchDragListener>();
                d.transform.localPosition = new Vector3(i, -1, 5);
                d.snowCam = cam;
                d.target = O(n + "On", t, active: false).transform;
                d.target.position = new Vector3(-2 + i, 2, 5);
                d.max = 0.5f;
                return d;
            }).ToArray();
            O("SnowHeap", t, tag: "UseItem");
        }, s => O("CameraFollow"));
        var follow = Find<SmoothFollow>();
        // Using the heap starts objective 1, shows OK, hides Use, aims the camera at SnowCamPos
        // and moves the player to BoyPos at (1, 0, 1).
        Use(F("SnowHeap"));
        Assert.Equal(1, ObjectiveNumber);
        Assert.True(scene.refs.OkButton.activeSelf);
        Assert.False(scene.refs.Use.activeSelf);
        Assert.Equal(F("SnowCamPos").transform, follow.target);
        Assert.Equal(new Vector3(1, 0, 1), P.transform.position);
        Run(1.1f);
        // Five Use presses grow the ball to scale 2, and OK sets it on SnowmanPos. Three more
        // presses and a second OK finish the body and start objective 2.
        for (int i = 0; i < 5; i++) scene.Press(scene.refs.Use);
        var body = F("Snowball(Clone)");
        Assert.Equal(2f, body.transform.localScale.x, 3);
        scene.Press(scene.refs.OkButton);
        Assert.Equal(F("SnowmanPos").transform, body.transform.parent);
        for (int i = 0; i < 3; i++) scene.Press(scene.refs.Use);
        scene.Press(scene.refs.OkButton);
        Assert.Equal(2, ObjectiveNumber);
        Assert.Equal(F("CameraFollow").transform, follow.target);
        Assert.False(scene.refs.OkButton.activeSelf);
        // After 0.6 seconds the spawned balls are gone and Snow1 is present.
        Run(0.6f);
        Assert.Null(F("Snowball(Clone)"));
        Assert.NotNull(F("Snow1"));

        var hat = F("Hat");
        var start = hat.transform.position;
        Drag(hat, new Vector3(0, 0, 5));
        Assert.Equal(start, hat.transform.position);
        Assert.False(hat.GetComponent<TouchDragListener>().placed);
        Drag(hat, new Vector3(-1.8f, 2, 5));
        Assert.NotNull(F("HatOn"));
        Assert.True(F("Correct").GetComponent<ParticleSystem>().isPlaying);
        // Placing the last item removes the minigame and ends the level as won.
        Drag(F("Nose"), new Vector3(-0.8f, 2, 5));
        Run(0.1f);
        Assert.Null(F("Decorate"));
        Ended(true);
    }

    /// <summary>
    /// Performs a full press, drag and release on the item. The pointer is placed at the screen
    /// point of to as seen by the item's snowCam, and one step follows so the drop is handled.
    /// </summary>
    static void Drag(GameObject item, Vector3 to)
    {
        item.SendMessage("OnMouseDown");
        Input.SetMouse(item.GetComponent<TouchDragListener>().snowCam.WorldToScreenPoint(to), true);
        item.SendMessage("OnMouseDrag");
        // The button is released where the drag left the pointer, so OnMouseUp sees the same
        // position.
        Input.SetMouse(Input.mousePosition, false);
        item.SendMessage("OnMouseUp");
        Engine.Step();
    }

    /// <summary>
    /// Builds level 5 with a snowball prefab whose sphere collider starts off and a player thrower
    /// left disabled. Three boys stand at x = -2, 0 and 2 on z = 8, each throwing from his own hand
    /// and running to his own Away spot. Touching FightStart at the end puts every test that calls
    /// this inside the fight.
    /// </summary>
    void Fight()
    {
        Task(5, t =>
        {
            var ball = Engine.Prefab(new GameObject("Snowball"));
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<SphereCollider>().enabled = false;
            ball.AddComponent<MeshRenderer>();
            ball.AddComponent<SnowballScript>().particle = O("Puff", ball, active: false);
            var sp = O("SnowPlayer", t);
            sp.AddComponent<BoxCollider>();
            var ps = sp.AddComponent<PlayerSnowBall>();
            ps.enabled = false;
            ps.snowball = ball;
            ps.playercollider = sp.AddComponent<BoxCollider>();
            var st = O("FightStart", t);
            st.AddComponent<BoxCollider>();
            var s = st.AddComponent<StartSnowballFight>();
            s.player = ps;
            var boys = Enumerable.Range(1, 3).Select(i =>
            {
                var b = O("Boy" + i, t);
                b.transform.position = new Vector3(i * 2 - 4, 0, 8);
                b.AddComponent<Animator>();
                b.AddComponent<BoxCollider>();
                b.AddComponent<NavMeshAgent>();
                var f = b.AddComponent<SnowBallFight>();
                f.snowball = ball;
                f.hand = O("Hand" + i, b).transform;
                f.RunPos = O("Away" + i, t).transform;
                return f;
            }).ToArray();
            s.boy1 = boys[0];
            s.boy2 = boys[1];
            s.boy3 = boys[2];
        }, s =>
        {
            O("FillBarFlies").AddComponent<Image>();
            O("Count", null, tag: "SnowballCount").AddComponent<Text>();
            s.refs.walkButton.AddComponent<ETCButton>();
            s.refs.JoyStick.AddComponent<ETCJoystick>();
            // The scene callback supplies the health image, the count text found by the
            // SnowballCount tag, ETC controls on the walk button and joystick, and an inactive
            // pointer under the player prefab.
            s.playerPrefab.GetComponent<InteractionManager>().SnowballPointer = O("Pointer", s.playerPrefab, active: false);
        });
        LevelScene.Touch(P, F("FightStart"));
    }

    /// <summary>
    /// Each landed boy hit lowers the fill by 0.1 in these tests, from 1 to 0.9 after one hit and
    /// to 0 after ten.
    /// </summary>
    static float Health { get { return F("FillBarFlies").GetComponent<Image>().fillAmount; } }

    /// <summary>A boy's throw (his two animation events) that lands on the player's hit box.</summary>
    static void BoyHits(int boy)
    {
        // The ball is taken as the first child of the hand right after MakeSnowBall, before
        // ThrowSnowBall releases it, so the hit can be sent to that ball.
        var b = F("Boy" + boy).GetComponent<SnowBallFight>();
        b.SendMessage("MakeSnowBall");
        var ball = b.hand.GetChild(0).gameObject;
        b.SendMessage("ThrowSnowBall");
        ball.SendMessage("OnTriggerEnter", F("SnowPlayer").GetComponent<BoxCollider>());
    }

    /// <summary>
    /// Presses or releases k, then steps one frame so the key state is read.
    /// </summary>
    static void Key(KeyCode k, bool down)
    {
        if (down) Input.PressKey(k); else Input.ReleaseKey(k);
        Engine.Step();
    }

    [Fact]
    public void J16_SnowballFightWonByHittingEveryBoyTwice()
    {
        Fight();
        Assert.True(scene.refs.DuckButton.activeSelf);
        Assert.True(scene.refs.ThrowBallButton.activeSelf);
        Assert.False(scene.refs.walkButton.activeSelf);
        Assert.NotNull(F("Pointer"));
        Assert.Equal(1, ObjectiveNumber);
        Assert.Equal("15", F("Count").GetComponent<Text>().text);
        // Steering right while holding Up for two seconds must turn the player 36 to 40.5 degrees
        // from SnowPlayer's rotation, while the position stays at FightStart.
        Input.SetAxis("Horizontal", 1);
        ETCInput.SetButton("Up", true);
        Run(2);
        Input.SetAxis("Horizontal", 0);
        ETCInput.SetButton("Up", false);
        Assert.InRange(Quaternion.Angle(P.transform.rotation, F("SnowPlayer").transform.rotation), 36, 40.5f);
        Assert.Equal(F("FightStart").transform.position, P.transform.position);

        BoyHits(1);
        Assert.Equal(0.9f, Health, 3);
        // Holding P ducks, so the second boy's hit leaves health at 0.9.
        Key(KeyCode.P, true);
        Assert.True(P.GetComponent<Animator>().GetBool("duck"));
        BoyHits(2);
        Key(KeyCode.P, false);
        Assert.Equal(0.9f, Health, 3);

        // Five hits, nine balls that land nowhere, then the last ball is in the air when a boy's
        // ball is gone; it still takes the third boy down.
        var hand = P.GetComponent<HandPosition>().RightHand;
        // Holds the force of the first throw, which every later throw must match.
        Vector3 first = Vector3.zero;
        for (int i = 0; i < 15; i++)
        {
            // In the last round the third boy throws first and 1.5 seconds pass before the
            // player's final throw.
            if (i == 14) { BoyHits(3); Run(1.5f); }
            Key(KeyCode.O, true);
            Key(KeyCode.O, false);
            var ball = hand.GetChild(hand.childCount - 1).gameObject;
            Anim("PlayerThrowSnowBall");
            Assert.Null(ball.transform.parent);
            if (i == 0) first = ball.GetComponent<Rigidbody>().forces[0];
            Assert.True(first == ball.GetComponent<Rigidbody>().forces[0]);
            Run(1.1f);
            // Rounds 0 to 4 hit boy i / 2 + 1: rounds 0 and 1 hit boy 1, rounds 2 and 3 hit boy 2,
            // and round 4 hits boy 3. Round 14 gives boy 3 his second hit.
            if (i < 5 || i == 14) ball.SendMessage("OnTriggerEnter", F("Boy" + (i < 5 ? i / 2 + 1 : 3)).GetComponent<BoxCollider>());
        }
        // All 15 balls are used, so the count reads 0, and boy 3 has been sent running.
        Assert.Equal("0", F("Count").GetComponent<Text>().text);
        Assert.True(F("Boy3").GetComponent<Animator>().IsTriggerSet("Run"));
        Ended(true);
    }

    [Fact]
    public void J16_SnowballFightLostAfterTenHits()
    {
        Fight();
        // Boys 1, 2 and 3 take turns. Ten hits at 0.1 each empty the bar and the level ends lost.
        for (int i = 0; i < 10; i++) BoyHits(i % 3 + 1);
        Assert.Equal(0f, Health);
        Ended(false);
    }

    /// <summary>
    /// Builds level 8 with Bulb, Food and Drinks at x = 0, 1 and 2 on z = 3, each with an inactive
    /// glow child. It adds three neighbours that each hold the whole neighbour array.
    /// </summary>
    void Neighbours()
    {
        Task(8, t =>
        {
            var m = t.AddComponent<Level8Manager>();
            t.AddComponent<LevelTargets>().targets = new Transform[0];
            m.items = new[] { "Bulb", "Food", "Drinks" }.Select((n, i) =>
            {
                var g = O(n, t, tag: "PickupItem");
                g.AddComponent<BoxCollider>();
                g.transform.position = new Vector3(i, 0, 3);
                O(n + "glow", g, active: false);
                return g;
            }).ToArray();
            var ns = Enumerable.Range(1, 3).Select(i => O("Neighbour" + i, t, tag: "UseItem").AddComponent<NeighbourTasks>()).ToArray();
            foreach (var n in ns) n.neighbours = ns;
            m.neighbours = ns.Select(n => n.gameObject).ToArray();
        });
    }

    /// <summary>Asks neighbour i what he wants, brings it (or another item) and hands it over.</summary>
    string Serve(int i, bool right)
    {
        var n = F("Neighbour" + i);
        Use(n);
        // The item name is recovered by removing the request prefix from the dialog, which must
        // leave exactly an item's object name.
        var asked = Dialog.Replace("Sir can you please get me ", "");
        Leave(n);
        // A wrong delivery uses the first of the three items whose name differs from the one asked
        // for.
        var item = F(right ? asked : new[] { "Bulb", "Food", "Drinks" }.First(x => x != asked));
        var start = item.transform.position;
        PressPickUpAt(item);
        Anim("PickInHand");
        Assert.True(P.GetComponent<HandPosition>().Grabed);
        Use(n);
        // The reply is captured at hand-over. The item must then be back at its start, unparented,
        // with its glow present and the player's hand empty.
        var said = Dialog;
        Assert.Equal(start, item.transform.position);
        Assert.Null(item.transform.parent);
        Assert.NotNull(F(item.name + "glow"));
        Assert.False(P.GetComponent<HandPosition>().Grabed);
        // These 3.1 seconds let the exchange finish before the next neighbour is served.
        Run(3.1f);
        return said;
    }

    [Fact]
    public void J17_NeighboursEachGetTheAskedItem()
    {
        Neighbours();
        Assert.Equal("Thanks a lot Sir...", Serve(1, true));
        // Moving the player 30 units away makes the first neighbour disappear after one step.
        P.transform.position = new Vector3(30, 0, 0);
        Engine.Step();
        Assert.Null(F("Neighbour1"));
        P.transform.position = Vector3.zero;
        Serve(2, true);
        Serve(3, true);
        Ended(true);
    }

    [Fact]
    public void J17_NeighbourGivenTheWrongItemLoses()
    {
        Neighbours();
        Serve(1, true);
        // The wrong item draws this reply, and one wrongly served neighbour of three loses the
        // level.
        Assert.Equal("This is not what I require, but thanks anyway.  :( ", Serve(2, false));
        Serve(3, true);
        Ended(false);
    }

    [Fact]
    public void J17_NeighbourAsksForFoodThenThanks()
    {
        Task(8, t =>
        {
            var c = t.AddComponent<Level8Controller_New>();
            c.item = O("Food", t, tag: "PickupItem", active: false);
            t.AddComponent<LevelTargets>().targets = new[] { O("Neighbour", t, tag: "UseItem").transform };
        }, s => s.arrow.transform.SetParent(s.playerPrefab.transform, false), "Level8_NeighboursTask_b");
        Assert.Equal(F("Neighbour").transform, Find<DirectionalArrowController>().target);
        Use(F("Neighbour"));
        Assert.Equal("Sir can you please get me some Food", Dialog);
        Assert.Equal(1, ObjectiveNumber);
        Leave(F("Neighbour"));
        // Food starts inactive but can be picked up after the request. It is removed 0.1 seconds
        // after the thanks.
        PressPickUpAt(F("Food"));
        Anim("PickInHand");
        Use(F("Neighbour"));
        Assert.Equal("Thanks a lot Sir...", Dialog);
        Run(0.1f);
        Assert.Null(F("Food"));
        Ended(true);
    }

    [Fact]
    public void J18_FamilyWatchesTvThenGiftsPlaced()
    {
        Task(9, t =>
        {
            var m = t.AddComponent<Level9Manager>();
            var tv = O("TV", t, tag: "UseItem");
            tv.AddComponent<BoxCollider>();
            var on = tv.AddComponent<TVTurnOn>();
            on.TVImage = O("TVImage", t, active: false);
            var npc = new[] { "Dad", "Boy", "Girl" }.Select((n, i) =>
            {
                var g = O(n, t);
                g.AddComponent<Animator>();
                g.AddComponent<NavMeshAgent>();
                var p = g.AddComponent<PresentsTaskNPC>();
                p.target = O(n + "Seat", t).transform;
                p.target.position = new Vector3(i, 0, 4);
                return p;
            }).ToArray();
            on.Dad = npc[0];
            on.Boy = npc[1];
            on.Girl = npc[2];
            m.GiftDropPos = Enumerable.Range(0, 3).Select(i => O("GiftPlace" + i, t, tag: "dropPlace", active: false)).ToArray();
            m.Gifts = Enumerable.Range(1, 3).Select(i =>
            {
                var g = O("Gift_" + i, t, tag: "PickupItem");
                g.AddComponent<BoxCollider>().enabled = false;
                g.AddComponent<DropTask>().DropPosition = m.GiftDropPos[i - 1].transform;
                return g;
            }).ToArray();
        });
        // Using the TV starts objective 1, shows TVImage and disables the TV collider. The call
        // comes after 1.3 seconds, and the gifts stay unclickable until the family is seated.
        Use(F("TV"));
        Assert.Equal(1, ObjectiveNumber);
        Assert.NotNull(F("TVImage"));
        Assert.False(F("TV").GetComponent<BoxCollider>().enabled);
        Run(1.3f);
        Assert.Equal("Hey everyone, There's a very interesting TV show playing.", Dialog);
        Assert.False(F("Gift_1").GetComponent<BoxCollider>().enabled);
        Run(2);
        // Two seconds later the girl sits exactly on her seat and objective 2 starts, with the
        // gift colliders now enabled.
        Assert.True(F("Girl").GetComponent<Animator>().IsTriggerSet("sit"));
        Assert.Equal(F("GirlSeat").transform.position, F("Girl").transform.position);
        Assert.Equal(2, ObjectiveNumber);
        for (int i = 1; i <= 3; i++)
        {
            var g = F("Gift_" + i);
            Assert.True(g.GetComponent<BoxCollider>().enabled);
            PressPickUpAt(g);
            Anim("PickInHand");
            // PickInHand and SetPosition are sent for both the gift and its place, so pickup and
            // drop each complete.
            Anim("SetPosition", "x");
            Assert.True(P.GetComponent<Animator>().GetBool("holdBag"));
            Run(1.1f);
            var place = F("GiftPlace" + (i - 1));
            PressPickUpAt(place);
            Anim("PickInHand");
            Anim("SetPosition", "x");
            Assert.Equal(place.transform, g.transform.parent);
        }
        // Three gifts take the objective from 2 to 8, six steps in all.
        Assert.Equal(8, ObjectiveNumber);
        Ended(true);
    }

    [Fact]
    public void J18_FiveGiftsCarriedToTheirPlaces()
    {
        var task = Task(11, t =>
        {
            var m = t.AddComponent<Level11bManager>();
            m.targets = Enumerable.Range(0, 5).Select(i => { var g = O("Spot" + i, t, tag: "dropPlace"); O("Mark" + i, g, active: false); return g; }).ToArray();
            m.items = Enumerable.Range(0, 5).Select(i =>
            {
                // Names alternate Ball and Gift by index, but only item 0 starts tagged PickupItem
                // with its hint shown. The loop expects each later item to gain the tag and hint
                // by its turn.
                var g = O((i % 2 == 0 ? "Ball" : "Gift") + i, t, tag: i == 0 ? "PickupItem" : null);
                g.AddComponent<BoxCollider>();
                O("Hint" + i, g, active: i == 0);
                g.AddComponent<DropTask>().DropPosition = m.targets[i].transform;
                return g;
            }).ToArray();
        });
        // After 0.3 seconds the arrow must point at the first item.
        Run(0.3f);
        var m = task.GetComponent<Level11bManager>();
        Assert.Equal(m.items[0].transform, Find<DirectionalArrowController>().target);
        for (int i = 0; i < 5; i++)
        {
            var g = m.items[i];
            Assert.Equal("PickupItem", g.tag);
            Assert.NotNull(F("Hint" + i));
            PressPickUpAt(g);
            Anim("PickInHand");
            Assert.NotNull(F("Mark" + i));
            PressPickUpAt(m.targets[i]);
            Anim("PickInHand");
            // Each drop hides that spot's mark and parents the item to the spot at local zero.
            Assert.Null(F("Mark" + i));
            Assert.Equal(m.targets[i].transform, g.transform.parent);
            Assert.Equal(Vector3.zero, g.transform.localPosition);
        }
        // Five items end at objective 10, two steps per item.
        Assert.Equal(10, ObjectiveNumber);
        Ended(true);
    }
}
