// Does the engine's part for the game: the build list, each scene's objects with their fields set
// as the scenes set them, frames and typed input. The commands are in README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pathfinding;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Sets the engine stub's build list and scene filler, then runs frames from typed commands. Fill
/// rebuilds a scene on every Engine.Load, so the values set here are the starting values of each
/// load.
/// </summary>
public static class Game
{
    /// <summary>
    /// Each name's position in this array is its build index. Engine.Load and Fill take that index,
    /// and SceneManager.LoadScene(string) finds it with Array.IndexOf, so the Trash exit's "Game"
    /// means 2.
    /// </summary>
    public static readonly string[] scenes = { "StartScreen", "OpeningCutscene", "Game", "Trash", "GameOver", "FinalCutscene", "EndScreen" };

    // An asset, outside every scene, so it keeps its values.
    static readonly SceneInfo sceneInfo = new SceneInfo { name = "SceneInfo" };

    /// <summary>
    /// Both fields must be set before Load(0), because Load names the scene from Engine.scenes and
    /// calls fill at once. The start screen therefore exists before any frame runs.
    /// </summary>
    public static void Start()
    {
        Engine.scenes = scenes;
        Engine.fill = Fill;
        Engine.Load(0);
    }

    /// <summary>
    /// Reads one command per line until input ends or a frame sets Engine.quit. A line whose first
    /// word is neither a number nor a known command is ignored.
    /// </summary>
    static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // Dropping empty entries lets extra spaces pass, and a blank line gives no words and
            // is skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (int.TryParse(words[0], out int frames))
            {
                // quit is checked before each frame, so "100 escape" in the final cutscene stops
                // right after the frame that quits.
                for (int i = 0; i < frames && !Engine.quit; i++)
                {
                    // The same keys are held on every one of these frames, so a key counts as
                    // pressed down only on the first; "3 e" is one press held for three frames.
                    Engine.Frame(words.Skip(1).ToArray());
                }
            }
            else if (words[0] == "mouse")
            {
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]));
            }
            else if (words[0] == "press")
            {
                // A button is clicked during a frame.
                var screen = Engine.objects.Select(o => o.GetComponent<StartScreen>()).FirstOrDefault(s => s != null);
                // A scene without a StartScreen, such as Game, ignores the press and runs no
                // frame.
                if (screen != null)
                {
                    // The method is looked up by its exact public name and called with no
                    // arguments. An unknown name calls nothing, but the frame still runs, and that
                    // frame applies any load the button queued.
                    typeof(StartScreen).GetMethod(words[1])?.Invoke(screen, null);
                    Engine.Frame();
                }
            }
            else if (words[0] == "show")
            {
                Show();
            }
        }
    }

    /// <summary>
    /// Engine.Load calls this after removing the old scene's objects. Components added here wake
    /// only at the next frame's start, so every field set below is in place for their Awake and
    /// Start. Indices 0, 4 and 6 all get the same canvas.
    /// </summary>
    public static void Fill(int index)
    {
        Console.WriteLine($"scene {index} {scenes[index]}");
        if (index == 1 || index == 5)
        {
            var screen = new GameObject("VideoPlayer");
            // The video is five seconds long, so at the default 0.1 s per frame the video ends
            // after about 50 frames.
            screen.AddComponent<VideoPlayer>().length = 5;
            screen.AddComponent<VideoScript>().Set("videoFileName", index == 1 ? "Opening.mp4" : "Final.mp4");
            screen.AddComponent<interaction2>();
        }
        else if (index == 2)
        {
            FillGame();
        }
        else if (index == 3)
        {
            FillTrash();
        }
        else
        {
            new GameObject("Canvas").AddComponent<StartScreen>();
        }
    }

    /// <summary>
    /// Without the prefab flag, the new object joins Engine.objects, the active scene, at once.
    /// </summary>
    static GameObject Make(string name, float x, float y, float z, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y, z);
        return made;
    }

    /// <summary>
    /// The prefab flag keeps the original out of Engine.objects, so it gets no frames or
    /// collisions; only its Instantiate copies enter the scene.
    /// </summary>
    static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name, true);
        prefab.AddComponent<Collider>();
        prefab.AddComponent<DestroyGen>();
        return prefab;
    }

    static void FillGame()
    {
        var ground = Make("Ground", 17, -0.5f, 0);
        // Layer 8 is the bit selected by the player's planeLayer mask (1 << 8 = 256). The box
        // spans y -1 to 0 and x 4 to 30, so its top is at y 0, and groundDist 0.5 puts the player
        // at y 0.5.
        ground.layer = 8;
        ground.AddComponent<Collider>().size = new Vector3(26, 1, 40);

        // One Material instance is both the can's starting material and the hiding script's
        // visible one, so restoring it puts back the same object.
        var visible = new Material { name = "visible" };
        var can = Make("TrashCan", 14, 0.5f, 0, "interactive");
        // This 2-unit box spans x 13 to 15. The player's default 1-unit box overlaps it when their
        // centres are under 1.5 apart on every axis.
        can.AddComponent<Collider>().size = new Vector3(2, 2, 2);
        can.AddComponent<MeshRenderer>().material = visible;
        can.AddComponent<Barrier>();
        var trash = can.AddComponent<Trash>();
        trash.objectToActivate = new GameObject("TrashOverlay");
        trash.parent = can;

        var player = Make("Player", 10, 0.5f, 0, "Player");
        var controller = player.AddComponent<PlayerController>();
        controller.rb = player.AddComponent<Rigidbody>();
        controller.animator = player.AddComponent<Animator>();
        controller.sr = player.AddComponent<SpriteRenderer>();
        // Speed 5 at 0.1 s a frame is 0.5 units per frame. Velocity set in Update moves the body
        // in the next frame's physics step, so one frame of "a" followed by an empty frame takes x
        // from 10 to 9.5.
        controller.speed = 5;
        controller.groundDist = 0.5f;
        controller.planeLayer = 1 << 8;
        var hiding = player.AddComponent<interaction>();
        hiding.visible = visible;
        hiding.invisible = new Material { name = "invisible" };
        hiding.Object = can;
        player.AddComponent<Collider>();
        var sections = player.AddComponent<SectionTrigger>();
        sections.roadSection = new GameObject("RoadSection", true);
        // The tests expect a section copy at z = testerZ, 40, and testerZ then moved on by addZ to
        // 48.
        sections.testerZ = 40;
        sections.addZ = 8;
        Make("SectionTrigger", 10, 0.5f, 5, "Trigger").AddComponent<Collider>();
        var wall = Make("Wall", 6, 0.5f, 0);
        wall.AddComponent<Collider>();
        wall.AddComponent<Triggerwall>();

        // Its offset from the player, (0, 4.5, -10), is where the tests expect the camera to
        // settle once the player moves.
        var mainCamera = Make("Main Camera", 10, 5, -10, "MainCamera");
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraFollow>().Set("target", player.transform).Set("smoothTime", 0.3f);
        var hideCamera = Make("Hide Camera", 14, 5, -5);
        hideCamera.AddComponent<Camera>();
        var cameras = new GameObject("Cameras").AddComponent<InvisCam>();
        cameras.cam1 = mainCamera;
        cameras.cam2 = hideCamera;
        cameras.Player = player;

        var snail = Make("Snail", 10, 0.5f, 10);
        var patrol = snail.AddComponent<EnemyAI>();
        patrol.animator = snail.AddComponent<Animator>();
        patrol.waypoints = new List<GameObject> { Make("Waypoint1", 10, 0.5f, 10), Make("Waypoint2", 16, 0.5f, 10) };

        var chicken = Make("Chicken", 10, 0.5f, -8);
        chicken.AddComponent<Collider>();
        chicken.AddComponent<Death>();
        var chase = chicken.AddComponent<AIChase>();
        chase.player = player;
        // Speed 2 is 0.2 units a frame; the tests see the chase act within distance 4 of the
        // player.
        chase.speed = 2;
        chase.distance = 4;

        var enemy = Make("Enemy", 20, 0.5f, 10);
        var path = enemy.AddComponent<AIPath>();
        path.desiredVelocity = new Vector3(1, 0, 0);
        enemy.AddComponent<EnemyGFX>().aiPath = path;

        var clock = new GameObject("Clock");
        var timer = clock.AddComponent<Timer>();
        timer.Clock = clock.AddComponent<TMP_Text>();
        timer.countdown = 60;
        var menu = new GameObject("PauseMenuUI");
        menu.SetActive(false);
        new GameObject("PauseMenu").AddComponent<PauseMenu>().pauseMenuUI = menu;
        new GameObject("GameControl").AddComponent<GameControl>();

        var road = new GameObject("LevelGenerator").AddComponent<LevelGenerator>();
        road.StartTile = Prefab("StartTile");
        road.Tile1 = Prefab("Tile1");
        road.Tile2 = Prefab("Tile2");
        Make("RoadEnd", 0, 0, 60, "Destroy").AddComponent<Collider>();
    }

    static void FillTrash()
    {
        // With the camera at the origin, ScreenToWorldPoint returns the mouse x and y unchanged.
        Make("Main Camera", 0, 0, -10, "MainCamera").AddComponent<Camera>();
        var meter = new GameObject("CoolMeter").AddComponent<Image>();
        for (int i = 1; i <= 14; i++)
        {
            // Item i sits at (2i, 2), so Item1 is at (2, 2) and Item14 at (28, 2). Their 1-unit
            // boxes do not overlap, so each click lands on one item.
            var item = Make("Item" + i, 2 * i, 2, 0);
            item.AddComponent<Collider2D>();
            var collect = item.AddComponent<Collect>();
            collect.CoolMeter = meter;
            collect.collectSound = new AudioClip { name = "pickup" };
        }
        var box = Make("Box", 2, 6, 0);
        box.AddComponent<Collider2D>();
        box.AddComponent<Draggable>();
        var exit = new GameObject("Exit").AddComponent<OnExitScene>();
        exit.sceneName = "Game";
        // The same static asset is handed to every load of this scene, so values written to it
        // carry over.
        exit.sceneInfo = sceneInfo;
        exit.isNextScene = false;
    }

    // Each object of the active scene and its components' public state.
    static void Show()
    {
        // DeclaredOnly leaves out members inherited from Component, such as gameObject and
        // transform. Only public members are listed, so private [SerializeField] fields are not
        // shown.
        const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
        foreach (var o in Engine.objects)
        {
            Console.WriteLine($"{o.name} active={o.activeSelf} position={o.transform.position} scale={o.transform.localScale}");
            // Skip(1) drops the Transform, which the GameObject constructor always adds first and
            // whose position and scale the line above prints.
            foreach (var c in o.GetComponents<Component>().Skip(1))
            {
                var fields = c.GetType().GetFields(flags).Select(f => $" {f.Name}={Text(f.GetValue(c))}");
                var properties = c.GetType().GetProperties(flags).Select(p => $" {p.Name}={Text(p.GetValue(c))}");
                Console.WriteLine("  " + c.GetType().Name + string.Concat(fields.Concat(properties)));
            }
        }
    }

    /// <summary>
    /// Engine objects print their name, or "null" once destroyed, through the implicit bool. Other
    /// collections print their items in brackets, recursively; strings are excluded because they
    /// are enumerable. Everything else uses ToString.
    /// </summary>
    static string Text(object value) => value is UnityEngine.Object u ? (u ? u.name : "null")
        : value is IEnumerable list && !(value is string) ? "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]"
        : value?.ToString() ?? "null";
}
