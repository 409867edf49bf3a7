// Builds in code what a level scene of the game holds (the objects Unity would load from the scene
// file and its prefabs), on the engine stand-in, for the example program and the tests.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LevelScene
{
    public QuestSystem quest;
    public References refs;
    public TutorialManager tutorials;
    public ObjectiveManager objectives;
    public MenuItemInteraction menu;
    public GameObject playerPrefab, levelComplete, completePanel, failPanel;
    public Camera mainCamera, camShow;
    public GameObject arrow;
    public LevelTargets targets;

    /// <summary>A new object in the scene (or under parent), tagged and active as asked.</summary>
    public static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    /// <summary>Sets a serialized field by name, private ones too, as the scene file does.</summary>
    public static void Set(object target, string field, object value)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null) { f.SetValue(target, value); return; }
        }
        throw new ArgumentException(field);
    }

    /// <summary>Reads a field by name, private ones too.</summary>
    public static T Get<T>(object target, string field)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null) return (T)f.GetValue(target);
        }
        throw new ArgumentException(field);
    }

    /// <summary>A prefab (an asset out of the scene) with the camera points QuestSystem reads.</summary>
    public static GameObject TaskPrefab(string name)
    {
        var root = Engine.Prefab(new GameObject(name));
        Obj("CamPosition1", root).transform.localPosition = new Vector3(0, 3, -6);
        Obj("finalCam", root).transform.localPosition = new Vector3(0, 4, -8);
        return root;
    }

    /// <summary>An action button of the menu bar, wired to MenuItemInteraction.OnButtonPress as in the scene.</summary>
    GameObject Button(string name, GameObject parent, string press)
    {
        var go = Obj(name, parent, null, false);
        go.AddComponent<Image>();
        var button = go.AddComponent<Button>();
        if (press != null) button.onClick.AddListener(() => menu.OnButtonPress(press));
        return go;
    }

    /// <summary>Presses an action button of the menu bar as a touch would.</summary>
    public void Press(GameObject button) { button.GetComponent<Button>().Press(); }

    /// <summary>
    /// A level of the game: menu bar, tutorials, dialogue, cameras, the player prefab in every
    /// slot of References.players, and QuestSystem with the given task prefabs and texts as the
    /// mission at newLevelOrder. extra adds the level's own objects inside the same load.
    /// </summary>
    public static LevelScene Build(int level, GameObject[] tasks, string[] texts, Action<LevelScene> extra = null)
    {
        Constants.selectedLevel = level;
        Constants.newLevelOrder = level;
        var s = new LevelScene();
        Engine.Load(() =>
        {
            Obj("EventSystem").AddComponent<EventSystem>();
            var managers = Obj("GameManager");
            var gm = managers.AddComponent<GameManager>();
            // The panels stand outside the GameManager, so they outlive it when it goes as a duplicate of the kept one.
            s.completePanel = gm.levelCompletePanel = Obj("LevelComplete", null, null, false);
            s.failPanel = gm.levelFailPanel = Obj("LevelFail", null, null, false);

            var camera = Obj("Main Camera", null, "MainCamera");
            s.mainCamera = camera.AddComponent<Camera>();
            camera.AddComponent<SmoothFollow>();
            s.camShow = Obj("Camshow").AddComponent<Camera>();

            var canvas = Obj("MenuBar", null, "MenuBar");
            canvas.AddComponent<CanvasGroup>();
            s.menu = canvas.AddComponent<MenuItemInteraction>();
            s.refs = canvas.AddComponent<References>();
            var r = s.refs;
            r.Fade = Obj("Fade", canvas, null, false);
            r.Fade.AddComponent<Image>();
            r.PickUp = s.Button("PickUp", canvas, "pickup");
            r.Use = s.Button("Use", canvas, "use");
            r.Open = s.Button("Open", canvas, "open");
            r.Talk = s.Button("Talk", canvas, "talk");
            r.HelpButton = s.Button("Help", canvas, "help");
            r.OkButton = s.Button("Ok", canvas, "OkButton");
            r.runButton = s.Button("Run", canvas, "Run");
            r.walkButton = s.Button("Walk", canvas, null);
            r.Interact = s.Button("Interact", canvas, null);
            r.AttackButton = s.Button("Attack", canvas, null);
            r.DuckButton = s.Button("Duck", canvas, null);
            r.ThrowBallButton = s.Button("ThrowBall", canvas, null);
            r.PauseButton = s.Button("Pause", canvas, null);
            r.PlayControlls = Obj("PlayControlls", canvas);
            r.JoyStick = Obj("JoyStick", canvas);
            r.runSprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
            r.walkSprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
            r.BarText = Obj("BarText", canvas).AddComponent<Text>();
            r.TimerImage = Obj("TimerImage", canvas).AddComponent<Image>();
            r.Timer_Digital = Obj("Timer_Digital", canvas, null, false);
            r.DigitalClockSprite = Obj("DigitalClock", canvas, null, false);
            r.DigitalTimer = Obj("DigitalTimer", canvas).AddComponent<Text>();
            r.Timer_Text = Obj("Timer_Text", canvas).AddComponent<Text>();
            r.playerPositions = new[] { Obj("PlayerPosition").transform };

            s.tutorials = canvas.AddComponent<TutorialManager>();
            var t = s.tutorials;
            foreach (var f in typeof(TutorialManager).GetFields().Where(f => f.FieldType == typeof(GameObject)))
                f.SetValue(t, Obj(f.Name, canvas, null, false));
            Obj("Box", t.Dialog, null, false);
            t.Dialog.SetActive(true);
            t.Dialog_Text = Obj("Dialog_Text", t.Dialog).AddComponent<Text>();

            s.objectives = canvas.AddComponent<ObjectiveManager>();
            s.objectives.objectiveText = Obj("Objective", canvas).AddComponent<Text>();

            var chat = Obj("Dialouges");
            chat.AddComponent<Dialouges>();
            var bubble = Engine.Prefab(new GameObject("ChatCanvas"));
            bubble.AddComponent<RectTransform>();
            bubble.AddComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            var panel = Obj("ChatPanel", bubble);
            panel.AddComponent<RectTransform>();
            panel.AddComponent<ChatPanel>()._text = Obj("Text", panel).AddComponent<Text>();
            chat.AddComponent<ChatManager>().ChatPanelPrefab = bubble;

            var particles = Obj("PlayerParticleSystem").AddComponent<PlayerParticleSystem>();
            s.levelComplete = particles.LevelComplete = Obj("LevelCompleteEffect", particles.gameObject, null, false);

            s.arrow = Obj("DirectionArrow");
            s.arrow.AddComponent<DirectionalArrowController>();
            s.targets = Obj("LevelTargets").AddComponent<LevelTargets>();
            s.targets.targets = new Transform[0];

            s.playerPrefab = PlayerPrefab();
            r.players = new[] { s.playerPrefab, s.playerPrefab, s.playerPrefab, s.playerPrefab };

            var writer = Engine.Prefab(new GameObject("MissionDiscription"));
            writer.AddComponent<Canvas>();
            var typer = writer.AddComponent<MissionTypeWriterController>();
            Set(typer, "levelPrintText", Obj("LevelText", writer).AddComponent<Text>());
            typer.closeButton = Obj("Close", writer);

            s.quest = Obj("QuestSystem").AddComponent<QuestSystem>();
            s.quest.MissionDiscription = writer;
            s.quest.AllLevels = new QuestSystem.Mission[level + 1];
            for (int i = 0; i <= level; i++) s.quest.AllLevels[i] = new QuestSystem.Mission { LevelTask = new QuestSystem.Task[0] };
            s.quest.AllLevels[level].LevelTask = tasks.Select((p, i) => new QuestSystem.Task
            {
                TaskPrefab = p, TaskText = texts[i], CamPosition = new System.Collections.Generic.List<Transform>()
            }).ToArray();
            if (extra != null) extra(s);
        });
        return s;
    }

    /// <summary>The player as its prefab holds it: controller, interaction, hands and animator.</summary>
    public static GameObject PlayerPrefab()
    {
        var p = Engine.Prefab(new GameObject("Player"));
        p.tag = "Player";
        p.AddComponent<CharacterController>();
        p.AddComponent<Animator>();
        p.AddComponent<Rigidbody>();
        var nav = p.AddComponent<NavMeshAgent>();
        nav.enabled = false;
        var pc = p.AddComponent<PlayerController>();
        pc.CamFollow = Obj("CamFollow", p).transform;
        p.AddComponent<InteractionManager>();
        var hands = p.AddComponent<HandPosition>();
        hands.Hand = Obj("Hand", p).transform;
        hands.RightHand = Obj("RightHand", p).transform;
        hands.LeftHand = Obj("LeftHand", p).transform;
        p.AddComponent<TalkingBehaviour>();
        p.AddComponent<CharacterIK>();
        return p;
    }

    /// <summary>The spawned player of the running level.</summary>
    public static GameObject Player { get { return GameObject.FindWithTag("Player"); } }

    /// <summary>
    /// Delivers a trigger entering (or leaving) between two objects, to both, as the engine does:
    /// nothing when either object is inactive or has only disabled colliders. An object with no
    /// collider is given one.
    /// </summary>
    public static void Touch(GameObject a, GameObject b, bool enter = true)
    {
        var name = enter ? "OnTriggerEnter" : "OnTriggerExit";
        Collider ca = LiveCollider(a), cb = LiveCollider(b);
        if (ca == null || cb == null || !a.activeInHierarchy || !b.activeInHierarchy) return;
        a.SendMessage(name, cb, SendMessageOptions.DontRequireReceiver);
        b.SendMessage(name, ca, SendMessageOptions.DontRequireReceiver);
    }

    static Collider LiveCollider(GameObject g)
    {
        var all = g.GetComponents<Collider>();
        return all.Length == 0 ? g.AddComponent<BoxCollider>() : all.FirstOrDefault(c => c.enabled);
    }
}
