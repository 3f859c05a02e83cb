/*
 * Creates one GameObject per part of the game under a single root, gives each the components the
 * game's scripts expect, and sets their reference fields by hand. Every field is set before the
 * root is activated at the end of the constructor. Node and Add build and parent objects, and
 * Define and Clip make plain data. Zone and Click call the game's own handlers, and Show turns the
 * state that the host and tests inspect into text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built from its own classes and wired as the editor would wire it, then woken
/// by one SetActive(true) and played for one frame. The host's clicks, keys and zone contacts go
/// through here.
/// </summary>
public class Scene
{
    public readonly GameObject root = new GameObject("Scene");
    public readonly Dictionary<string, EventTrigger> zones = new();
    public readonly List<Vector3Int> wallCells = new();
    public GameTargetRegistry registry;
    public GameContext context;
    public Player player;
    public Rigidbody2D body;
    public Collider2D playerCollider;
    public Tilemap walls;
    public StartGameController controller;
    public AudioSource music;
    public StartMenuAnimator startMenu, endMenu;
    public TitlePulse title;
    public TMP_Text pressStart;
    public TextBreathing breathing;
    public CameraFollow2D mainCamera;
    public CinemachineVirtualCamera virtualCamera;
    public CameraMove cameraMove;
    public ConsoleInputBar console;
    public TMP_InputField inputField => console.inputField;
    public Button submitButton => console.submitButton;
    public UIPanelFeed consoleFeed => console.consoleFeed;
    public MaskFeed maskFeed;
    public PermissionFeed permissionFeed;

    public Scene()
    {
        // Keeps every later AddComponent from running Awake. Each object is parented under this
        // root before it gets components, so none is active in the hierarchy until the root is
        // activated at the end of the constructor.
        root.SetActive(false);
        registry = Add<GameTargetRegistry>("Registry");
        // Each mask value is written in unlockedText as a sum of bits, e.g. MapUnlock1's 12 = 4 +
        // 8 = 00001100 and Tp1's 129 = 1 + 128 = 10000001; definitions without it show '------'.
        registry.targetDefinitions = new List<GameTargetDefinition>
        {
            Define("Move", new EnableMoveAction(), 1),
            Define("MapUnlock1", new MapUnlock { id = "1", lists = new() { new(0, 5, 0), new(1, 5, 0) } }, 12, "4+8"),
            Define("MapUnlock4", new MapUnlock4 { id = "4", lists = new() { new(0, 9, 0) } }, 36, "4+32"),
            Define("SightUp", new SightUp(), 64, "64"),
            Define("Tp1", new Tp { id = "1", target = new(10, 2, 0) }, 129, "1+128"),
            Define("Tp5", new Tp5 { id = "5", target = new(0, 0, 0) }, 5),
            Define("Win", new Win(), 255),
        };
        // One EventTrigger per definition, on an object named by the event ID; zones maps the same
        // ID so Zone can find it.
        Transform triggers = Node("Triggers");
        foreach (var definition in registry.targetDefinitions)
            zones[definition.eventID] = Add<EventTrigger>(definition.eventID, triggers);

        body = Add<Rigidbody2D>("Player");
        body.gameObject.tag = "Player";
        body.gameObject.AddComponent<AudioSource>();
        playerCollider = body.gameObject.AddComponent<Collider2D>();
        player = body.gameObject.AddComponent<Player>();
        player.triggerSfx = Clip("triggerSfx");
        player.tpSfx = Clip("tpSfx");

        walls = Add<Tilemap>("Walls");
        walls.gameObject.AddComponent<TilemapCollider2D>();
        // Only cells of MapUnlock actions (subclasses too, through OfType) are set to Grid; any
        // other cell reads None, the tilemap's default.
        foreach (var action in registry.targetDefinitions.Select(d => d.action).OfType<MapUnlock>())
            wallCells.AddRange(action.lists);
        foreach (var cell in wallCells)
            walls.SetColliderType(cell, Tile.ColliderType.Grid);

        music = Add<AudioSource>("StartGameController");
        controller = music.gameObject.AddComponent<StartGameController>();
        controller.startGameBGM = Clip("startGameBGM");
        controller.gameBGM = Clip("gameBGM");
        controller.StopGameBGM = Clip("StopGameBGM");
        controller.menuAnimator = startMenu = Menu("StartMenu");
        controller.endMenuAnimator = endMenu = Menu("EndMenu");
        controller.startMenuPanel = startMenu.gameObject;
        controller.endMenuPanel = endMenu.gameObject;
        // Deactivated before the wake, so the constructor gives its animator no Awake or Start,
        // and the end menu stays hidden until the game activates it.
        endMenu.gameObject.SetActive(false);
        title = Add<TitlePulse>("Title", startMenu.transform);
        pressStart = Add<TMP_Text>("PressStart", startMenu.transform);
        pressStart.text = "Press Start";
        breathing = pressStart.gameObject.AddComponent<TextBreathing>();

        mainCamera = Add<CameraFollow2D>("Main Camera");
        mainCamera.target = player.transform;
        mainCamera.transform.position = new Vector3(0, 0, -10);
        virtualCamera = Add<CinemachineVirtualCamera>("Virtual Camera");
        virtualCamera.Follow = player.transform;
        // Size 5 is the lens the tests expect back after the camera tour.
        virtualCamera.m_Lens.OrthographicSize = 5;
        cameraMove = Add<CameraMove>("CameraMove");
        cameraMove.focusTargets = new[] { Node("Focus1"), Node("Focus2") };

        // One text row serves as the item prefab for the console feed and both panel feeds.
        var row = Add<TMP_Text>("Row");
        var itemPrefab = row.gameObject.AddComponent<UIItemBase>();
        itemPrefab.text = row;
        console = Add<ConsoleInputBar>("Console");
        console.inputField = Add<TMP_InputField>("InputField", console.transform);
        console.submitButton = Add<Button>("Submit", console.transform);
        console.consoleFeed = Add<UIPanelFeed>("ConsoleFeed", console.transform);
        console.consoleFeed.itemPrefab = itemPrefab;

        var feedList = Add<FeedList>("Feeds");
        maskFeed = Add<MaskFeed>("MaskFeed", feedList.transform);
        permissionFeed = Add<PermissionFeed>("PermissionFeed", feedList.transform);
        feedList.feeds = new List<UIPanelFeed> { maskFeed, permissionFeed };
        // Each panel feed gets the same registry and console bar, so clicking a row can write into
        // the input field.
        foreach (var feed in feedList.feeds)
        {
            feed.itemPrefab = itemPrefab;
            feed.gameTargetRegistry = registry;
            feed.input = console;
        }

        context = Add<GameContext>("GameContext");
        console.context = cameraMove.context = context;
        context.feedList = feedList;
        context.targetRegistry = registry;
        context.player = player;
        context.wallTilemap = walls;
        context.controller = controller;
        context.virtualCamera = virtualCamera;
        context.cameraMove = cameraMove;

        // Activating the root runs Awake on every active component, parents before children. The
        // one frame then calls each Start, runs FixedUpdate, Update and LateUpdate once, and steps
        // any coroutine started so far.
        root.SetActive(true);
        Wait(1);
    }

    Transform Node(string name, Transform parent = null)
    {
        var gameObject = new GameObject(name);
        // The GameObject constructor lists the new object as a root; setting the parent takes it
        // out of that list again, so only the scene's root stays a root.
        gameObject.transform.parent = parent ?? root.transform;
        return gameObject.transform;
    }

    T Add<T>(string name, Transform parent = null) where T : Component, new() => Node(name, parent).gameObject.AddComponent<T>();

    static GameTargetDefinition Define(string eventID, GameAction action, byte maskValue, string unlockedText = "------") =>
        new GameTargetDefinition { eventID = eventID, action = action, maskValue = maskValue, unlockedText = unlockedText };

    static AudioClip Clip(string name) => new AudioClip { name = name };

    StartMenuAnimator Menu(string name)
    {
        var menu = Add<CanvasGroup>(name);
        var animator = menu.gameObject.AddComponent<StartMenuAnimator>();
        animator.canvasGroup = menu;
        return animator;
    }

    /// <summary>
    /// Each frame lasts 1/60 s of game time, so 60 frames are one second; a count of zero or less
    /// plays nothing.
    /// </summary>
    public void Wait(int frames)
    {
        for (int i = 0; i < frames; i++)
            Engine.Frame(1 / 60f);
    }

    /// <summary>
    /// The player walks into the zone; false where there is none, or none any more.
    /// </summary>
    public bool Zone(string name)
    {
        // !zone also catches a trigger whose object was destroyed: its implicit bool is then false
        // even though the dictionary still holds it. A second entry into the same zone returns
        // false this way.
        if (!zones.TryGetValue(name, out var zone) || !zone)
            return false;
        // Delivers the message to each MonoBehaviour on the trigger's object, with the player's
        // collider as the other collider.
        zone.gameObject.SendMessage("OnTriggerEnter2D", playerCollider);
        return true;
    }

    /// <summary>
    /// Clicks the first row with that event ID; an unknown ID clicks nothing rather than throwing.
    /// </summary>
    public static void Click(UIPanelFeed feed, string eventID) =>
        feed.Items.FirstOrDefault(item => item.EventId == eventID)?.MyOnClick();

    public string Show()
    {
        var screen = new StringBuilder();
        foreach (var feed in new UIPanelFeed[] { maskFeed, permissionFeed })
        {
            screen.AppendLine(feed.name + ":");
            foreach (var item in feed.Items)
                screen.AppendLine($"  {item.text.text}  {item.text.color.r} {item.text.color.g} {item.text.color.b} {item.text.color.a}");
        }
        screen.AppendLine($"Console: \"{inputField.text}\"");
        foreach (var item in consoleFeed.Items)
            screen.AppendLine("  " + item.text.text);
        // Numbers keep at most three decimals, e.g. 5/60 = 0.08333 prints as 0.083.
        screen.AppendLine($"Player: position {Show(player.transform.position)}, velocity {body.velocity.x:0.###} {body.velocity.y:0.###}, isMove {player.isMove}");
        screen.AppendLine($"Main camera: {Show(mainCamera.transform.position)}");
        screen.AppendLine($"Virtual camera: follow {virtualCamera.Follow.name}, lens {virtualCamera.m_Lens.OrthographicSize:0.###}");
        foreach (var menu in new[] { startMenu, endMenu })
            screen.AppendLine($"{menu.name}: active {menu.gameObject.activeSelf}, alpha {menu.canvasGroup.alpha:0.###}");
        screen.AppendLine($"Title scale: {title.transform.localScale.x:0.###}; text alpha: {pressStart.color.a:0.###}; music: {music.clip.name}");
        foreach (var cell in wallCells)
            screen.AppendLine($"Wall {cell.x} {cell.y} {cell.z}: {walls.GetColliderType(cell)}");
        return screen.ToString();
    }

    static string Show(Vector3 v) => $"{v.x:0.###} {v.y:0.###} {v.z:0.###}";
}
