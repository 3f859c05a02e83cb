/*
 * Plays the example scene through the same public fields and helpers that Program uses, one new
 * scene per test, and checks replies, panel rows, target states, motion and camera. The
 * constructor sends Console output to a StringWriter so sound and music lines can be searched.
 * Dispose destroys the root, clears the static axes and restores the console.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

// The engine's state is static, as in Unity: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the example's scene and drives it as the host does.
/// </summary>
public class GameTests : IDisposable
{
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new();
    private readonly Scene scene;

    public GameTests()
    {
        // Redirected before the Scene exists, so the start music played during its construction is
        // captured too.
        Console.SetOut(output);
        scene = new Scene();
    }

    public void Dispose()
    {
        // Destroying the root takes it out of GameObject.roots, so frames in later tests no longer
        // reach this scene's scripts.
        UnityEngine.Object.Destroy(scene.root);
        Input.axes.Clear();
        Console.SetOut(console);
    }

    private void Submit(string text)
    {
        scene.inputField.text = text;
        scene.submitButton.onClick.Invoke();
    }

    /// <summary>
    /// Selects the target with its mask row, then submits its code.
    /// </summary>
    private void Define(string eventID, string code)
    {
        Scene.Click(scene.maskFeed, eventID);
        Submit("#define " + eventID + " " + code);
    }

    private string LastMessage => scene.consoleFeed.Items.Last().text.text;

    private TargetState State(string eventID) => scene.registry.Get(eventID).state;

    private UIItemBase Row(UIPanelFeed feed, string eventID) => feed.Items.Single(item => item.EventId == eventID);

    private void AssertRow(UIPanelFeed feed, string eventID, string text, Color color)
    {
        Assert.Equal(text, Row(feed, eventID).text.text);
        Assert.Equal(color, Row(feed, eventID).text.color);
    }

    [Fact]
    public void ConsoleParsesAndChecksTheCode()
    {
        // Spaces between the digits are skipped, so '0000 0101' reads as 5; four digits, or the
        // letter l among them, fail.
        Assert.True(ConsoleInputBar.TryParseLast8Bits("#define Move 0000 0101", out byte value));
        Assert.Equal(5, value);
        Assert.False(ConsoleInputBar.TryParseLast8Bits("#define Move 0101", out _));
        Assert.False(ConsoleInputBar.TryParseLast8Bits("0000010l", out _));

        Submit(" ");
        Assert.Empty(scene.consoleFeed.Items);

        Scene.Click(scene.maskFeed, "SightUp");
        // SightUp is selected but its zone not entered. '2' is rejected and left in the field, and
        // its right code 01000000 (mask 64) is refused for lack of permission.
        Submit("#define SightUp 2");
        Assert.Equal("输入非法!", LastMessage);
        Assert.Equal("#define SightUp 2", scene.inputField.text);
        Submit("#define SightUp 01000000");
        Assert.Equal("没有SightUp的权限!", LastMessage);

        // Once entered, SightUp is Unlocked; a wrong code fails to compile, keeps it Unlocked and
        // clears the field.
        scene.Zone("SightUp");
        Submit("#define SightUp 00000001");
        Assert.Equal("Mask: SightUp编译失败!", LastMessage);
        Assert.Equal(TargetState.Unlocked, State("SightUp"));
        Assert.Equal("", scene.inputField.text);

        scene.inputField.text = "#define SightUp 01000000";
        scene.inputField.onSubmit.Invoke(scene.inputField.text);
        Assert.Equal("编译Mask: SightUp成功!", LastMessage);
        Assert.Equal(TargetState.Completed, State("SightUp"));
        AssertRow(scene.maskFeed, "SightUp", "#define SightUp 0b01000000", new Color(0, 1, 0, 1));

        // A further right code runs the completed target.
        Define("SightUp", "01000000");
        Assert.Equal("执行Mask: SightUp权限成功!", LastMessage);
    }

    [Fact]
    public void ZoneCompilesItsTargetOnceForThePlayer()
    {
        var wallCollider = scene.walls.GetComponent<TilemapCollider2D>();
        // A collider other than the player's leaves the target Locked and plays no sound.
        scene.zones["MapUnlock1"].gameObject.SendMessage("OnTriggerEnter2D", wallCollider);
        Assert.Equal(TargetState.Locked, State("MapUnlock1"));
        Assert.DoesNotContain("sound:", output.ToString());

        // The player's entry unlocks the target, with a yellow mask row showing '(4+8)', a red
        // permission row and the trigger sound. A second entry returns false.
        Assert.True(scene.Zone("MapUnlock1"));
        Assert.Equal(TargetState.Unlocked, State("MapUnlock1"));
        AssertRow(scene.maskFeed, "MapUnlock1", "// #define MapUnlock1 (4+8)", new Color(1, 1, 0, 1));
        AssertRow(scene.permissionFeed, "MapUnlock1", "MapUnlock1:  No permission", new Color(1, 0, 0, 1));
        Assert.Contains("sound: triggerSfx", output.ToString());
        Assert.False(scene.Zone("MapUnlock1"));
    }

    [Fact]
    public void PanelsShowEachTargetAndFillTheConsole()
    {
        Assert.Equal(scene.registry.targetDefinitions.Select(d => d.eventID), scene.maskFeed.Items.Select(item => item.EventId));
        Assert.Equal(scene.registry.targetDefinitions.Select(d => d.eventID), scene.permissionFeed.Items.Select(item => item.EventId));
        AssertRow(scene.maskFeed, "Move", "// #define Move ------", new Color(0, 0, 0, 1));
        AssertRow(scene.permissionFeed, "Move", "Move:  No permission", new Color(1, 0, 0, 1));

        // Clicking a mask row writes the selected target's current code into the field: 00000000
        // before Move's zone, 00000001 after it.
        Scene.Click(scene.maskFeed, "Move");
        Assert.Equal("#define Move 00000000", scene.inputField.text);
        scene.Zone("Move");
        AssertRow(scene.maskFeed, "Move", "#define Move 0b00000001", new Color(0, 1, 0, 1));
        AssertRow(scene.permissionFeed, "Move", "Move:  0b00000001", new Color(0, 1, 0, 1));

        Scene.Click(scene.maskFeed, "Move");
        Assert.Equal("#define Move 00000001", scene.inputField.text);
        Scene.Click(scene.maskFeed, "Tp1");
        scene.Zone("Tp5");
        // With Tp1 selected, Win's permission row (its zone never entered) changes nothing. Tp5's
        // row (entered) merges its mask 5 into the code: 00000001 | 00000101 = 00000101.
        Scene.Click(scene.permissionFeed, "Win");
        Assert.Equal("#define Tp1 00000001", scene.inputField.text);
        Scene.Click(scene.permissionFeed, "Tp5");
        Assert.Equal("#define Tp1 00000101", scene.inputField.text);
    }

    [Fact]
    public void PlayerMovesUpOnlyUntilMoveIsRun()
    {
        // Horizontal alone gives no velocity before Move; Vertical gives (0, 5), and one frame of
        // 1/60 s lifts the body 5/60 ≈ 0.0833.
        Input.axes["Horizontal"] = 1;
        scene.Wait(1);
        Assert.Equal(Vector2.zero, scene.body.velocity);
        Input.axes["Vertical"] = 1;
        scene.Wait(1);
        Assert.Equal(new Vector2(0, 5), scene.body.velocity);
        Assert.Equal(5f / 60, scene.player.transform.position.y, 4);

        // After Move's zone and one right code, both axes count: (1, 1) normalized times 5 gives
        // 5/√2 ≈ 3.536 on each.
        scene.Zone("Move");
        Define("Move", "00000001");
        Assert.True(scene.player.isMove);
        scene.Wait(1);
        Assert.Equal(5 / MathF.Sqrt(2), scene.body.velocity.x, 4);
        Assert.Equal(5 / MathF.Sqrt(2), scene.body.velocity.y, 4);
    }

    [Fact]
    public void MapUnlocksOpenTheirWallsAndTourTheCamera()
    {
        // The first right code compiles and the second runs, opening MapUnlock1's two cells while
        // MapUnlock4's (0, 9, 0) stays Grid.
        scene.Zone("MapUnlock1");
        Define("MapUnlock1", "00001100");
        Define("MapUnlock1", "00001100");
        Assert.Equal(Tile.ColliderType.None, scene.walls.GetColliderType(new(0, 5, 0)));
        Assert.Equal(Tile.ColliderType.None, scene.walls.GetColliderType(new(1, 5, 0)));
        Assert.Equal(Tile.ColliderType.Grid, scene.walls.GetColliderType(new(0, 9, 0)));
        Assert.Equal(TargetState.Completed, State("MapUnlock1"));
        Assert.Same(scene.player.transform, scene.virtualCamera.Follow);

        // Running MapUnlock4 starts a camera tour. The lens is past 9 by frame 36, and the camera
        // is on the second focus at 15 by frame 76. It is back on the player by frame 156 and at
        // size 5 by frame 236.
        scene.Zone("MapUnlock4");
        Define("MapUnlock4", "00100100");
        Define("MapUnlock4", "00100100");
        Assert.Equal(Tile.ColliderType.None, scene.walls.GetColliderType(new(0, 9, 0)));
        Assert.Same(scene.cameraMove.focusTargets[0], scene.virtualCamera.Follow);
        scene.Wait(36);
        Assert.InRange(scene.virtualCamera.m_Lens.OrthographicSize, 9f, 11f);
        scene.Wait(40);
        Assert.Same(scene.cameraMove.focusTargets[1], scene.virtualCamera.Follow);
        Assert.Equal(15f, scene.virtualCamera.m_Lens.OrthographicSize, 4);
        scene.Wait(80);
        Assert.Same(scene.player.transform, scene.virtualCamera.Follow);
        scene.Wait(80);
        Assert.Equal(5f, scene.virtualCamera.m_Lens.OrthographicSize);

        scene.context.EnableWallCollision(new(0, 5, 0));
        Assert.Equal(Tile.ColliderType.Grid, scene.walls.GetColliderType(new(0, 5, 0)));
    }

    [Fact]
    public void TeleportsMoveThePlayer()
    {
        // The first Tp1 code only compiles, leaving the player at the origin; the second moves it
        // to (10, 2, 0) with tpSfx.
        scene.Zone("Tp1");
        Define("Tp1", "10000001");
        Assert.Equal(Vector3.zero, scene.player.transform.position);
        Define("Tp1", "10000001");
        Assert.Equal(new Vector3(10, 2, 0), scene.player.transform.position);
        Assert.Contains("sound: tpSfx", output.ToString());
        Assert.Equal(TargetState.Completed, State("Tp1"));

        // Tp5 is Completed on entry, so each right code moves the player to (0, 0, 0): first from
        // (10, 2, 0), then from (3, 3, 0).
        scene.Zone("Tp5");
        Assert.Equal(TargetState.Completed, State("Tp5"));
        Define("Tp5", "00000101");
        Assert.Equal(Vector3.zero, scene.player.transform.position);
        scene.player.transform.position = new Vector3(3, 3, 0);
        Define("Tp5", "00000101");
        Assert.Equal(Vector3.zero, scene.player.transform.position);
    }

    [Fact]
    public void MenusFadeAndSwitchTheMusic()
    {
        Assert.Contains("music: startGameBGM", output.ToString());

        // Starting switches to gameBGM and fades the start menu: about half alpha after 30 frames,
        // 0 and inactive after 61.
        scene.controller.OnStartGame();
        Assert.Equal("gameBGM", scene.music.clip.name);
        Assert.Contains("music: gameBGM", output.ToString());
        scene.Wait(30);
        Assert.InRange(scene.startMenu.canvasGroup.alpha, 0.4f, 0.6f);
        Assert.True(scene.startMenu.gameObject.activeSelf);
        scene.Wait(31);
        Assert.Equal(0f, scene.startMenu.canvasGroup.alpha);
        Assert.False(scene.startMenu.gameObject.activeSelf);

        // Win is Completed on entry; running it shows the end menu, plays StopGameBGM and fades
        // the menu in to alpha 1 by frame 61.
        scene.Zone("Win");
        Assert.Equal(TargetState.Completed, State("Win"));
        Define("Win", "11111111");
        Assert.True(scene.endMenu.gameObject.activeSelf);
        Assert.Contains("music: StopGameBGM", output.ToString());
        scene.Wait(30);
        Assert.InRange(scene.endMenu.canvasGroup.alpha, 0.4f, 0.6f);
        scene.Wait(31);
        Assert.Equal(1f, scene.endMenu.canvasGroup.alpha);

        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        scene.controller.OnStopGame();
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void TitleTextAndCameraAnimate()
    {
        // Over 90 frames the title's scale pulses within 1 ± scaleAmplitude, and the text's alpha
        // stays within the new bounds while its RGB stays white.
        scene.breathing.minAlpha = 0.2f;
        scene.breathing.maxAlpha = 0.6f;
        scene.player.transform.position = new Vector3(4, 3, 0);
        var scales = new float[90];
        for (int i = 0; i < scales.Length; i++)
        {
            scene.Wait(1);
            scales[i] = scene.title.transform.localScale.x;
            Assert.InRange(scales[i], 1 - scene.title.scaleAmplitude, 1 + scene.title.scaleAmplitude);
            Assert.InRange(scene.pressStart.color.a, 0.2f, 0.6f);
            Assert.Equal(new Color(1, 1, 1, 0), scene.pressStart.color with { a = 0 });
        }
        Assert.NotEqual(scales.Min(), scales.Max());

        // Moving from the origin towards the player at (4, 3), the main camera ends within 0.5 in
        // x and 0.4 in y without passing it, and keeps z at -10.
        Vector3 camera = scene.mainCamera.transform.position;
        Assert.Equal(-10f, camera.z);
        Assert.InRange(camera.x, 3.5f, 4f);
        Assert.InRange(camera.y, 2.6f, 3f);
    }
}
