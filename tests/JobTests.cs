/*
 * xUnit tests that drive the scripts through the example's scenes on the engine stub, one
 * behaviour per test. The constructor runs before every test: it clears the engine's static state
 * and the scripts' statics, sends Console output into log, and starts at scene 0. Each test then
 * loads a scene by build index, moves objects or holds keys, steps frames, and checks positions,
 * fields, printed text or the active scene. Because all of this state is static, the assembly
 * attribute turns off parallel runs.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the scripts do, through the example's scenes, then the rules they rest on.
public class JobTests
{
    readonly StringWriter log = new StringWriter();

    public JobTests()
    {
        Engine.Reset();
        // These static fields outlive the engine reset, so they are cleared here.
        Collect.currentCM = 0;
        PauseMenu.GameIsPaused = false;
        GameControl.control = null;
        // Redirected before Game.Start so the first scene's line lands in log.
        Console.SetOut(log);
        Game.Start();
    }

    static int Scene => SceneManager.GetActiveScene().buildIndex;

    /// <summary>
    /// Searches every object of the scene, active or not; First throws, failing the test, if none
    /// has the name.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

    static void Frames(int count, params string[] keys)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(keys);
        }
    }

    /// <summary>
    /// Down on the first frame and up on the second, so a click counts once.
    /// </summary>
    static void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y);
        Engine.Frame("mouse0");
        Engine.Frame();
    }

    // Puts the player inside the trash can and lets the trigger fire.
    static GameObject EnterTrashCan()
    {
        Engine.Load(2);
        var player = Find("Player");
        // Awake and Start run before the physics step in the same frame, so this one frame both
        // starts the scripts and reports OnTriggerEnter.
        player.transform.position = Find("TrashCan").transform.position;
        Engine.Frame();
        return player;
    }

    [Fact]
    public void StartAndEndScreenButtons()
    {
        Find("Canvas").GetComponent<StartScreen>().PlayGame();
        // PlayGame only queues the load, which takes effect at the end of this frame.
        Engine.Frame();
        Assert.Equal(1, Scene);
        Engine.Load(4);
        Find("Canvas").GetComponent<StartScreen>().RestartGame();
        Engine.Frame();
        Assert.Equal(2, Scene);
        Engine.Load(6);
        Find("Canvas").GetComponent<StartScreen>().QuitGame();
        // Application.Quit sets Engine.quit at once, so no frame is needed here.
        Assert.Contains("QUIT!", log.ToString());
        Assert.True(Engine.quit);
    }

    [Fact]
    public void CutsceneVideoLoadsTheNextSceneWhenItEnds()
    {
        Engine.Load(5);
        // At 0.1 s a frame, the five-second video is still playing after 45 frames and has queued
        // scene 6 by frame 55.
        Frames(45);
        Assert.Equal("StreamingAssets/Final.mp4", Find("VideoPlayer").GetComponent<UnityEngine.Video.VideoPlayer>().url);
        Assert.Equal(5, Scene);
        Frames(10);
        Assert.Equal(6, Scene);
    }

    [Fact]
    public void CutsceneKeysSkipTheOpeningAndQuitTheFinal()
    {
        Engine.Load(1);
        Engine.Frame("e");
        Assert.Equal(2, Scene);
        Engine.Load(5);
        Engine.Frame("e");
        // E skips the opening cutscene, but in the final one it does nothing; escape quits
        // instead.
        Assert.Equal(5, Scene);
        Engine.Frame("escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void WalkSetsVelocityAnimatorAndFacingAndKeepsAboveGround()
    {
        Engine.Load(2);
        var player = Find("Player");
        var animator = player.GetComponent<Animator>();
        player.transform.position = new Vector3(10, 3, 0);
        // Velocity is set in Update, after this frame's physics step, so x stays at 10 while y
        // snaps from 3 to 0.5.
        Engine.Frame("a");
        Assert.Equal(-5, player.GetComponent<Rigidbody>().velocity.x);
        Assert.Equal(1f, animator.parameters["Speed"]);
        Assert.Equal(0.5f, player.transform.position.y);
        Engine.Frame();
        Assert.Equal(9.5f, player.transform.position.x);
        Assert.Equal(0f, animator.parameters["Speed"]);
        // No input keeps the last facing; the vertical axis alone drives Speed.
        Assert.True(player.GetComponent<SpriteRenderer>().flipX);
        Engine.Frame("w");
        Assert.Equal(5, player.GetComponent<Rigidbody>().velocity.z);
        Assert.Equal(1f, animator.parameters["Speed"]);
        Engine.Frame("d");
        Assert.False(player.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void CameraEasesTowardTheTargetPlusItsOffset()
    {
        Engine.Load(2);
        Engine.Frame();
        Find("Player").transform.position = new Vector3(20, 0.5f, 0);
        Engine.Frame();
        var camera = Find("Main Camera").transform;
        // One frame only partly closes the 10-unit gap. Forty more frames, four seconds, bring the
        // camera to the player plus (0, 4.5, -10) within rounding.
        Assert.InRange(camera.position.x, 10.1f, 19);
        Frames(40);
        Assert.Equal(20, camera.position.x, 1);
        Assert.Equal(5, camera.position.y, 1);
        Assert.Equal(-10, camera.position.z, 1);
    }

    [Fact]
    public void HoldingQInTheTrashCanHidesAndReleasingRestores()
    {
        var player = EnterTrashCan();
        var can = Find("TrashCan").GetComponent<MeshRenderer>();
        // Hiding lasts only while q is held; the empty frame after it restores everything.
        Engine.Frame("q");
        Assert.True(player.GetComponent<interaction>().active);
        Assert.Equal("invisible", can.material.name);
        Assert.Equal(RigidbodyConstraints.FreezeAll, player.GetComponent<Rigidbody>().constraints);
        Assert.False(Find("Main Camera").activeSelf);
        Assert.True(Find("Hide Camera").activeSelf);
        Engine.Frame();
        Assert.False(player.GetComponent<interaction>().active);
        Assert.Equal("visible", can.material.name);
        Assert.Equal(RigidbodyConstraints.None, player.GetComponent<Rigidbody>().constraints);
        Assert.True(Find("Main Camera").activeSelf);
        // At x 10 the player is 4 units from the can's centre, beyond the 1.5 needed to overlap,
        // so OnTriggerExit clears inside.
        player.transform.position = new Vector3(10, 0.5f, 0);
        Engine.Frame();
        Assert.False(player.GetComponent<interaction>().inside);
    }

    [Fact]
    public void EInTheTrashCanLoadsTheTrashScene()
    {
        EnterTrashCan();
        Engine.Frame("e");
        Assert.Equal("Trash", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CollectingFillsTheMeterAndTheClickAfterFullLoadsScene5()
    {
        Engine.Load(3);
        var meter = Find("CoolMeter").GetComponent<Image>();
        Engine.Frame();
        for (int i = 14; i > 2; i--)
        {
            // Click(2i, 2) lands on Item i. This loop collects items 14 down to 3, twelve in all,
            // and each is removed at the end of its frame.
            Click(2 * i, 2);
        }
        Assert.True(Engine.objects.All(o => o.name != "Item14"));
        Assert.Contains("Collected!", log.ToString());
        Assert.Contains("(would play pickup at (28, 2, 0), volume 0.5)", log.ToString());
        Assert.Equal(0.924f, meter.fillAmount, 3);
        // The last item fills the meter to 1, yet the scene stays; the next click, anywhere, loads
        // scene 5.
        Click(4, 2);
        Assert.Equal(1f, meter.fillAmount);
        Assert.Equal(3, Scene);
        Click(100, 100);
        Assert.Equal(5, Scene);
    }

    [Fact]
    public void DraggingMovesTheItemWithTheGrabOffsetUntilRelease()
    {
        Engine.Load(3);
        var box = Find("Box").transform;
        // Grabbing at (2.3, 6.2) on the box at (2, 6) keeps the offset (-0.3, -0.2), so the mouse
        // at (5.3, 8.2) puts the box at (5, 8).
        Input.mousePosition = new Vector3(2.3f, 6.2f);
        Engine.Frame("mouse0");
        Input.mousePosition = new Vector3(5.3f, 8.2f);
        Engine.Frame("mouse0");
        Assert.Equal(5, box.position.x, 3);
        Assert.Equal(8, box.position.y, 3);
        // Released here, so the later mouse move leaves the box where it is.
        Engine.Frame();
        Input.mousePosition = new Vector3(9, 9);
        Engine.Frame();
        Assert.Equal(5, box.position.x, 3);
    }

    [Fact]
    public void QInsideTheBarrierShowsTheOverlayAndReleaseHidesIt()
    {
        Engine.Load(2);
        Engine.Frame("q");
        var overlay = Find("TrashOverlay");
        Assert.False(overlay.activeSelf);
        EnterTrashCan();
        // EnterTrashCan reloads the scene and destroys the first overlay, so the new one must be
        // looked up again.
        overlay = Find("TrashOverlay");
        Engine.Frame("q");
        Assert.True(overlay.activeSelf);
        Engine.Frame();
        Assert.False(overlay.activeSelf);
    }

    [Fact]
    public void PatrolWalksTheWaypointsAndWraps()
    {
        Engine.Load(2);
        var snail = Find("Snail");
        var animator = snail.GetComponent<Animator>();
        Engine.Frame();
        Assert.Equal(true, animator.parameters["Turn"]);
        Frames(30);
        Assert.Equal(16, snail.transform.position.x, 3);
        Assert.Equal(false, animator.parameters["Turn"]);
        Engine.Frame();
        Assert.True(snail.transform.position.x < 16);
    }

    [Fact]
    public void PatrolStopsAtTheLastWaypointWithoutLoop()
    {
        Engine.Load(2);
        var snail = Find("Snail");
        // Set before the first frame, so the scripts start with looping off.
        snail.GetComponent<EnemyAI>().isLoop = false;
        Frames(40);
        Assert.Equal(16, snail.transform.position.x, 3);
        Assert.True(snail.GetComponent<EnemyAI>().reached);
    }

    [Fact]
    public void ChickenChasesWithinDistanceAndReturnsHome()
    {
        Engine.Load(2);
        var chicken = Find("Chicken").transform;
        var player = Find("Player");
        player.transform.position = new Vector3(10, 0.5f, -5);
        Engine.Frame();
        // The player, 3 units away, is within distance 4, so the chicken steps 2 × 0.1 = 0.2
        // toward it, from -8 to -7.8.
        Assert.Equal(-7.8f, chicken.position.z, 3);
        player.transform.position = new Vector3(10, 0.5f, 5);
        Frames(5);
        // At 13 units the player is out of range, and the chicken walks the 0.2 back to its start.
        Assert.Equal(-8, chicken.position.z, 3);
    }

    [Fact]
    public void EnemyFacesThePathFollowersVelocity()
    {
        Engine.Load(2);
        var enemy = Find("Enemy");
        Engine.Frame();
        // A positive x velocity sets the scale to -1, and a negative one sets it to 1.
        Assert.Equal(-1, enemy.transform.localScale.x);
        enemy.GetComponent<Pathfinding.AIPath>().desiredVelocity = new Vector3(-1, 0, 0);
        Engine.Frame();
        Assert.Equal(1, enemy.transform.localScale.x);
    }

    [Fact]
    public void CaughtByTheChickenLoadsGameOver()
    {
        Engine.Load(2);
        Find("Player").transform.position = Find("Chicken").transform.position;
        Engine.Frame();
        Assert.Equal(4, Scene);
    }

    [Fact]
    public void TriggersIgnoreOtherTags()
    {
        Engine.Load(2);
        // These untagged objects all sit at the origin and overlap one another but not the player
        // at (10, 0.5, 0), so none of the triggers may act.
        var chicken = new GameObject("Chicken");
        chicken.AddComponent<Collider>();
        chicken.AddComponent<Death>();
        var wall = new GameObject("Wall");
        wall.AddComponent<Collider>();
        wall.AddComponent<Triggerwall>();
        var tile = new GameObject("Tile") { tag = "Trigger" };
        tile.AddComponent<Collider>();
        tile.AddComponent<DestroyGen>();
        Engine.Frame();
        Assert.Equal(2, Scene);
        Assert.True(wall && tile);
    }

    [Fact]
    public void CountdownShowsTheClockAndLoadsGameOverAtZero()
    {
        Engine.Load(2);
        var timer = Find("Clock").GetComponent<Timer>();
        var clock = Find("Clock").GetComponent<TMP_Text>();
        timer.countdown = 59.5f;
        Engine.Frame();
        Assert.Equal("01 : 00", clock.text);
        // deltaTime is fixed at the start of each frame, so the frame that pauses still counts
        // down; time stops only after it.
        Engine.Frame("escape");
        float paused = timer.countdown;
        Frames(3);
        Assert.Equal(paused, timer.countdown);
        Engine.Frame("escape");
        // The resuming frame still ran with deltaTime 0, so the countdown is set afterwards; 0.25
        // less 0.1 shows 00 : 01.
        timer.countdown = 0.25f;
        Engine.Frame();
        Assert.Equal("00 : 01", clock.text);
        Frames(3);
        Assert.Equal(4, Scene);
        Assert.Contains("Time's up", log.ToString());
    }

    [Fact]
    public void EscapePausesAndResumesToTimeScaleOne()
    {
        Engine.Load(2);
        Time.timeScale = 0.5f;
        Engine.Frame("escape");
        Assert.True(Find("PauseMenuUI").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(PauseMenu.GameIsPaused);
        // The empty frame between the two presses makes the second escape a fresh key down.
        Engine.Frame();
        Engine.Frame("escape");
        Assert.False(Find("PauseMenuUI").activeSelf);
        // Resuming sets timeScale to 1, not back to the 0.5 it had before the pause.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RoadSpawnsTwoRandomTilesEverySixteenUnits()
    {
        var road = new GameObject("LevelGenerator").AddComponent<LevelGenerator>();
        road.StartTile = new GameObject("StartTile", true);
        road.Tile1 = new GameObject("Tile1", true);
        road.Tile2 = new GameObject("Tile2", true);
        Engine.Frame();
        Assert.Equal(5, Engine.objects.Count(o => o.name == "StartTile(Clone)"));
        Frames(198);
        // StartsWith("Tile") leaves the StartTile clones out of the count.
        var tiles = Engine.objects.Where(o => o.name.StartsWith("Tile")).ToList();
        Assert.Equal(10, tiles.Count);
        Assert.Contains(tiles, t => t.name == "Tile1(Clone)");
        Assert.Contains(tiles, t => t.name == "Tile2(Clone)");
    }

    [Fact]
    public void SectionTriggerSpawnsARoadSectionAndMovesOn()
    {
        Engine.Load(2);
        var player = Find("Player");
        player.transform.position = Find("SectionTrigger").transform.position;
        Engine.Frame();
        Assert.Equal(new Vector3(0, 0, 40).ToString(), Find("RoadSection(Clone)").transform.position.ToString());
        Assert.Equal(48, player.GetComponent<SectionTrigger>().testerZ);
    }

    [Fact]
    public void TileTouchingDestroyTriggerIsRemoved()
    {
        new GameObject("RoadEnd") { tag = "Destroy" }.AddComponent<Collider>();
        var tile = new GameObject("Tile");
        tile.AddComponent<Collider>();
        tile.AddComponent<DestroyGen>();
        Engine.Frame();
        // A destroyed object compares equal to null.
        Assert.True(tile == null);
    }

    [Fact]
    public void WallVanishesWhenThePlayerEnters()
    {
        Engine.Load(2);
        var wall = Find("Wall");
        Find("Player").transform.position = wall.transform.position;
        Engine.Frame();
        Assert.True(wall == null);
    }

    [Fact]
    public void ELeavesTheSceneAndRecordsTheDirection()
    {
        Engine.Load(3);
        var exit = Find("Exit").GetComponent<OnExitScene>();
        // sceneInfo is the static asset shared by every load of scene 3, so the exit must set it
        // back to false.
        exit.sceneInfo.isNextScene = true;
        Engine.Frame();
        Assert.Equal(3, Scene);
        Engine.Frame("e");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.False(exit.sceneInfo.isNextScene);
    }

    [Fact]
    public void FirstGameControlStaysAndLaterOnesAreDestroyed()
    {
        Engine.Load(2);
        Engine.Frame();
        var first = GameControl.control;
        var second = new GameObject("GameControl2").AddComponent<GameControl>();
        // The second control wakes on this frame and is destroyed at its end, leaving the first in
        // place.
        Engine.Frame();
        Assert.Same(first, GameControl.control);
        Assert.True(second == null);
        // A reload destroys the old control, so the new scene's one takes over.
        Engine.Load(2);
        Engine.Frame();
        // && uses the implicit bool, so the new control must be alive; != then compares
        // references.
        Assert.True(GameControl.control && GameControl.control != first);
    }
}
