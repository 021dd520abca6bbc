/*
 * The tests drive the game one typed line at a time through Program.Play, and the separator is
 * '|'. Every test reads and changes static state: the registered levels, the chosen event, the
 * Oculus flag, saved preferences, the quit flag and the Input and Time classes. Start resets these
 * before it loads Title, and test parallelization is turned off so that no two tests share that
 * state at once. Assertions then read the result back from objects found by name.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example's "Title" level and plays it with typed lines, as the program does.
public class GameTests {
    /// <summary>
    /// These three strings differ only in the Direction Down presses between the Fires, which
    /// choose the event in the title menus. Each ends with two waited frames so that the chosen
    /// level is loaded.
    /// </summary>
    const string CANNON = "Fire|Fire|Fire|Fire|Fire|wait 2";
    const string HANG_GLIDER = "Fire|Fire|Direction Down|Fire|Fire|Fire|wait 2";
    const string HIGH_DIVE = "Fire|Fire|Direction Down|Direction Down|Fire|Fire|Fire|wait 2";

    static void Start(string lines) {
        Levels.Register();
        // Clearing the chosen event lets a level fall back to its own mode, which the first test
        // checks.
        GlobalSettingsController.selectedEventType = GlobalSettingsController.gameEventType.noSelection;
        OculusController.oculusEnabled = false;
        // Top scores are saved in preferences, so clearing them keeps one test's scores out of the
        // next.
        PlayerPrefs.DeleteAll();
        Host.quit = false;
        Host.LoadLevel("Title");
        // A first move to the origin fixes the mouse position, because Input keeps the last
        // position between tests and the menu selects whatever item the mouse is over.
        Play("mouse 0 0|" + lines);
    }

    static void Play(string lines) {
        foreach (string line in lines.Split('|')) {
            Program.Play(line);
        }
    }

    static string Shown(string name) {
        // Find returns null for a missing name, so this throws instead of returning an empty text.
        return GameObject.Find(name).GetComponent<TextMesh>().text;
    }

    static int Selected() {
        return GameObject.Find("Title Controller").GetComponent<TitleController>().selectedMenuOption;
    }

    [Fact]
    public void TitleMenuWrapsGoesBackAndLoadsTheChosenEventOrTheLevelsOwnMode() {
        // Two Direction Up presses go past the first item and land on 3, which shows that the
        // selection wraps around.
        Start("Fire|Fire|Direction Down|Fire|Direction Up|Direction Up");
        Assert.Equal(3, Selected());
        Play("Direction Down|Fire");
        Assert.Equal(2, Selected());
        Play("Fire|Direction Down|Fire|Direction Up|Direction Up|Fire|wait 2");
        Assert.Equal("Network Traveler", Host.loadedLevel);
        Assert.Equal(GlobalSettingsController.gameStage.blackstrap, GlobalSettingsController.selectedStage);
        Assert.Equal(GlobalSettingsController.gameDifficulty.hard, GlobalSettingsController.selectedDifficulty);
        Assert.NotNull(GameObject.Find("Hang Glider"));
        Assert.Null(GameObject.Find("Cannon"));
        Assert.Null(GameObject.Find("High Dive"));

        // The second run picks the first event, so only the Cannon exists and the Hang Glider is
        // gone.
        Start("Fire|Direction Down|Fire|Fire|wait 2");
        Assert.NotNull(GameObject.Find("Cannon"));
        Assert.Null(GameObject.Find("Hang Glider"));
    }

    [Fact]
    public void MouseOverAnItemSelectsItAndQuitEndsTheRun() {
        // The mouse y alone picks the item: 10 gives item 2 and 30 gives the quit item.
        Start("mouse 0 10");
        Assert.Equal(2, Selected());
        Play("mouse 0 30|Fire");
        Assert.True(Host.quit);
    }

    [Fact]
    public void ToggleOculusSwitchesTheCameraOnTheTitleAndInTheGame() {
        Start("Direction Down|Fire|Fire");
        Assert.Equal("Headset Camera", Camera.main.name);
        Play("Direction Up|Fire|Direction Up|" + HIGH_DIVE);
        Assert.Equal("Headset Camera", Camera.main.name);
        // The empty line passes one frame with nothing pressed before the next press.
        Play("Menu Toggle||Fire|Fire");
        Assert.Equal("Plain Camera", Camera.main.name);
    }

    [Fact]
    public void InGameMenuPausesResumesAndRetires() {
        Start(HIGH_DIVE + "|Menu Toggle|");
        // A timeScale of 0 also makes deltaTime 0, so the game is frozen while the menu is open.
        Assert.Equal(0.0f, Time.timeScale);
        GameObject view = GameObject.Find("View Controller");
        // The menu is placed 75 units ahead of the view on z, and the comparison allows for 3
        // decimal places.
        Assert.Equal(view.transform.position.z + 75.0f, GameObject.Find("In-Game Menu").transform.position.z, 3);
        Play("Direction Up|Fire|wait 1");
        Assert.Equal(1.0f, Time.timeScale);
        Assert.Null(GameObject.Find("In-Game Menu"));
        Play("Menu Toggle||Direction Down|Fire|Fire|Fire|Direction Down|Fire|wait 1");
        Assert.Equal("Title", Host.loadedLevel);
    }

    [Fact]
    public void CannonShotSticksToTheTargetAndScores() {
        // Fire in the in-game menu must not lock the cannon behind it.
        Start(CANNON + "|Menu Toggle||Fire|Menu Toggle|Fire|wait 25|Fire|wait 150");
        Assert.Equal("Target 1", GameObject.Find("Projectile").transform.parent.name);
        Assert.Equal("Distance: 2.3m\nPoints this round: 98", Shown("Distance"));
        Assert.Equal("Total Score: 98 points", Shown("Score"));
    }

    [Fact]
    public void CannonGaugeRunsOutMissesAndTheLastTargetEndsTheEvent() {
        Start(CANNON + "|Fire|wait 101");
        // Waiting 101 frames without firing lets the gauge run out, which returns the cannon to
        // targetting.
        Assert.Equal(GameControllerCannon.State.targetting, GameControllerCannon.state);
        Play("Fire|Fire|wait 400");
        Assert.Equal("You missed the target", Shown("Missed"));
        Play("Fire");
        Assert.NotNull(GameObject.Find("Target 2"));
        Play("Fire|Fire|wait 400|Fire|wait 1");
        Assert.Equal("Title", Host.loadedLevel);
    }

    [Fact]
    public void TopScoresAreShownRaisedOnlyByAHigherTotalAndReset() {
        Start(CANNON + "|Fire|wait 25|Fire|wait 150|Fire|Fire|Fire|wait 400|Fire|wait 1");
        Assert.Equal("Top Score Today: 98", Shown("Top Score Today"));
        Assert.Equal("Top Score All Time: 98", Shown("Top Score All Time"));
        Play(CANNON + "|Fire|Fire|wait 400|Fire|Fire|Fire|wait 400|Fire|wait 1");
        // The second round misses twice, so its lower total leaves the all-time top score at 98.
        Assert.Equal("Top Score All Time: 98", Shown("Top Score All Time"));
        Play("Direction Down|Fire|Direction Down|Fire|Fire");
        Assert.Equal(2, Selected());
        Play("Fire|Direction Down|Fire|wait 1");
        Assert.Equal("Top Score Today: 0", Shown("Top Score Today"));
        // Setting a saved value and then pressing z checks that the reset clears the stored score
        // as well as the shown one.
        PlayerPrefs.SetInt(GlobalSettingsController.SCORE_ALL_TIME_KEY, 50);
        Play("key z|wait 1");
        Assert.Equal("Top Score All Time: 0", Shown("Top Score All Time"));
    }

    [Fact]
    public void HangGliderCountsRingsMovesOnLeavesTheBoundsAndEnds() {
        Start(HANG_GLIDER + "|Menu Toggle||Fire|Menu Toggle");
        Assert.Equal(GameControllerHangGlider.State.perched, GameControllerHangGlider.state);
        Play("Fire|wait 60");
        Assert.Equal("Rings: 1/2", Shown("Rings"));
        Play("wait 60");
        Assert.Equal("Rings: 0/2", Shown("Rings"));
        // After the rings, the glider's x is exactly that of the second perch.
        Assert.Equal(GameObject.Find("Perch 2").transform.position.x, GameObject.Find("Glider").transform.position.x);
        // A sideways mouse movement of 40 per frame steers the glider out of bounds within 200
        // frames.
        Play("Fire|mouse 40 0|wait 200");
        Assert.Equal("Out of Bounds", Shown("Out of Bounds"));
        Play("Fire|wait 1");
        Assert.Equal("Title", Host.loadedLevel);
    }

    [Fact]
    public void HighDiveShowsItsUiAndMountsTheView() {
        Start(HIGH_DIVE);
        Assert.Equal("Dive View Mount Point", GameObject.Find("View Controller").transform.parent.name);
        Assert.True(GameObject.Find("_Game Controller").GetComponent<GameModeController>().GetGamePlayEnabled());
        UIHighDive ui = GameObject.Find("High Dive UI").GetComponent<UIHighDive>();
        ui.DisplayOutOfBounds();
        Assert.Equal("Out of Bounds", Shown("Dive Out of Bounds Background"));
        ui.ClearUI();
        Assert.Equal("", Shown("Dive Out of Bounds"));
    }

    [Fact]
    public void TargettingPointerFacesItsTargetOrKeepsItsRotation() {
        Start("");
        TargettingPointer pointer = new GameObject("Pointer").AddComponent<TargettingPointer>();
        Play("");
        // With no target set, the rotation stays at its starting yaw of 0.
        Assert.Equal(0.0f, pointer.transform.eulerAngles.y);
        pointer.setCurTarget(new GameObject("Target"));
        pointer.curTarget.transform.position = new Vector3(10, 0, 0);
        Play("");
        // The target sits 10 units along x from the pointer at the origin, and Atan2(10, 0) gives
        // a yaw of 90 degrees.
        Assert.Equal(90.0f, pointer.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void MessengerCallsListenersUntilRemovedAndCanRequireOne() {
        int calls = 0;
        Callback count = () => calls++;
        Messenger.AddListener("Test", count);
        Messenger.Broadcast("Test");
        Messenger.RemoveListener("Test", count);
        Messenger.Broadcast("Test");
        Assert.Equal(1, calls);
        // No listener is left after the removal, so requiring one makes Broadcast throw.
        Assert.Throws<System.InvalidOperationException>(() => Messenger.Broadcast("Test", MessengerMode.REQUIRE_LISTENER));
    }
}
