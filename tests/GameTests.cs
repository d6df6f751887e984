/*
 * Drives the game through text commands and checks the results. Play creates a new GameData,
 * passes it to Scenes.Register, loads the "Main" scene and runs the given commands in order. It
 * returns that GameData so a test can read the fields the run changed. Tests then look up scene
 * objects by type or tag and compare them, the GameData fields and the text from Commands.Screen
 * with expected values. The GameOver test registers its own GameData and loads that scene
 * directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each test loads a scene as the example builds it and plays it with the example's commands.
public class GameTests
{
    // From the start, facing the coal: mine it, turn round, go along the cart to its seat and get in.
    static readonly string[] GetInWithCoal = { "press Action1", "mouse 300 0", "walk -1 0 50", "press Action1" };

    static GameData Play(params string[] commands)
    {
        GameData gameData = ScriptableObject.CreateInstance<GameData>();
        Scenes.Register(gameData);
        Commands.Load("Main");
        Run(commands);
        return gameData;
    }

    /// <summary>
    /// List.ForEach needs a list, hence ToList. Commands run one after another in the given order,
    /// and an empty array runs none.
    /// </summary>
    static void Run(params string[] commands) => commands.ToList().ForEach(c => Commands.Run(c));

    /// <summary>
    /// Returns the first active object of that type, or null if there is none.
    /// </summary>
    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    /// <summary>
    /// FindGameObjectWithTag returns null when no object has the tag, so this then throws instead
    /// of returning null.
    /// </summary>
    static Transform Tagged(string tag) => GameObject.FindGameObjectWithTag(tag).transform;

    /// <summary>
    /// The trailing newline makes the icon name match up to the end of its line, so a name that
    /// only starts with it does not pass.
    /// </summary>
    static void Shows(string icon) => Assert.Contains("icon: " + icon + "\n", Commands.Screen());

    [Fact]
    public void MiningTheSelectedResourceAddsItsCoalOrPointsAndRemovesIt()
    {
        GameData gameData = Play();
        Resource coal = Find<Resource>();
        Run("press Action1");
        // A destroyed Unity object converts to false, so this checks that mining removed the coal
        // object.
        Assert.False(coal);
        Assert.Equal("Coal: Coal x5\nScore: 0\nicon: Pointer\n", Commands.Screen());
        Run("walk -1 0 50", "press Action2");
        Assert.Equal((10, 1), (gameData.points, gameData.goldValue));
        Run("mouse 300 0", "press Action1"); // the diamond on the far wall is out of reach
        Assert.Equal(0, gameData.diamondValue);
        Run("walk 0 1 30", "press Action1");
        // From 10 points to 60, so mining the diamond added 50 points.
        Assert.Equal((60, 1, 5f), (gameData.points, gameData.diamondValue, gameData.coalValue));
        Assert.Contains("Score: 60\n", Commands.Screen());
    }

    [Fact]
    public void TheRaySelectsWhatTheCameraFaces()
    {
        Play();
        Material coal = Find<Resource>().GetComponent<MeshRenderer>().material;
        Assert.Equal(1f, coal.GetFloat("_outlineActive"));
        Shows("Pickaxe");
        Run("mouse 300 0");
        Assert.Equal(0f, coal.GetFloat("_outlineActive"));
        Shows("Pointer");
        Run("walk -1 0 50");
        Shows("GetIn");
        Run("press Action1");
        Shows("Speed");
        Run("mouse 300 0");
        Shows("GetOut");
    }

    [Fact]
    public void TheSeatTakesThePlayerAlongWithTheCartAndTheLeverLetsItOut()
    {
        Play(GetInWithCoal);
        Transform player = Tagged("Player");
        EnterCartComponent seat = Find<EnterCartComponent>();
        // Unity's Vector3 == allows a tiny difference, so positions that differ only by rounding
        // still count as equal.
        Assert.True(player.position == seat.playerPoint.position);
        Run("press Action1", "wait 50", "press Action2");
        Assert.InRange(seat.transform.position.z, 3f, 5f);
        // Only x and z are compared, so the player's height is not checked here.
        Assert.Equal((seat.playerPoint.position.x, seat.playerPoint.position.z), (player.position.x, player.position.z));
        Run("mouse 300 0", "press Action1");
        Assert.True(player.position == Find<LeaveCartComponent>().exitPoint.position);
        Run("mouse 150 0"); // facing the seat, which is no longer selectable
        Shows("Pointer");
    }

    [Fact]
    public void TheSpeedLeverStepsTheSpeedAndTheTrainRunsWhileCoalBurns()
    {
        GameData gameData = Play(GetInWithCoal);
        TrainComponent train = Find<TrainComponent>();
        Run("press Action1", "press Action1", "press Action1");
        Assert.Equal(8f, train.targetSpeed.maxSpeed);
        Run("press Action2", "press Action2", "press Action2");
        Assert.Equal(0f, train.targetSpeed.maxSpeed);
        Run("press Action1", "press Action1");
        (float z, float coal) = (train.transform.position.z, gameData.coalValue);
        Run("wait 100");
        Assert.InRange(train.transform.position.z - z, 15f, 16f);
        Assert.Equal(0f, train.transform.position.x, 3);
        // The expected drop is 12 * 2 / 60 = 0.4 over the 100-frame wait, compared to three
        // decimal places.
        Assert.Equal(coal - 12f * 2 / 60, gameData.coalValue, 3);
        Assert.Contains("Coal: Coal x5\n", Commands.Screen());
        Run("wait 1200", "press Action2");
        Assert.Equal(0f, gameData.coalValue);
        z = train.transform.position.z;
        Run("press Action1", "wait 10");
        Assert.Equal(z, train.transform.position.z);
        Assert.Equal(4f, train.targetSpeed.maxSpeed);
        Shows("CoalMissing");
    }

    [Fact]
    public void LeavingTheStartSectionStartsTheClockAndTheLandslide()
    {
        GameData gameData = Play(GetInWithCoal);
        Run("press Action1", "press Action1");
        Transform cart = Tagged("Cart"), landslide = Tagged("LandSlide");
        Vector3 waiting = landslide.position;
        // The 300-frame cap ends the loop if the start is never set, so the asserts below fail
        // instead of the loop running forever.
        for (int frame = 0; !gameData.start && frame < 300; frame++)
        {
            Assert.True(landslide.position == waiting);
            Run("wait 1");
        }
        Assert.InRange(cart.position.z, 21.5f, 21.7f); // its collider has just left the 20 m section
        // A startTime still at its default value would mean the clock was never set.
        Assert.NotEqual(default, gameData.startTime);
        Run("wait 10");
        Assert.True(landslide.position.z > waiting.z);
    }

    [Fact]
    public void TheLandslideFollowsTheRailsClearsTheCaveBehindAndCatchesAPlayerWhoStays()
    {
        GameData gameData = Play(GetInWithCoal);
        Run("press Action1", "press Action1", "wait 450", "mouse 300 0", "press Action1");
        CaveGenComponent cave = Find<CaveGenComponent>();
        SectionComponent first = cave.caveSectionInstances[0];
        Run("wait 250");
        Transform landslide = Tagged("LandSlide");
        Assert.Equal(0f, landslide.position.x, 3);
        Assert.InRange(landslide.position.z, 40f, 60f);
        Assert.False(first); // more than one section behind the landslide
        Assert.Equal(1, cave.caveSectionInstances[0].sectionIndex);
        Run("wait 300");
        Assert.True(Find<GameOver>());
        Assert.True(gameData.endTime > gameData.startTime);
    }

    [Fact]
    public void SectionsAreLaidEndToEndAheadOfThePlayer()
    {
        Play();
        CaveGenComponent cave = Find<CaveGenComponent>();
        var sections = cave.caveSectionInstances;
        Assert.Equal(new[] { 0, 1, 2, 3 }, sections.Select(s => s.sectionIndex));
        for (int i = 1; i < sections.Count; i++)
        {
            Assert.True(sections[i].startTransform.position == sections[i - 1].endTransform.position);
            Assert.NotEqual(sections[i - 1].startTransform, sections[i].startTransform);
        }
        Run("walk -1 0 200"); // into the second section
        Assert.Equal(4, cave.LatestSection().sectionIndex);
    }

    [Fact]
    public void TheGameOverScreenShowsTheRunAndKeepsTheBestScore()
    {
        GameData gameData = ScriptableObject.CreateInstance<GameData>();
        Scenes.Register(gameData);
        (gameData.points, gameData.diamondValue, gameData.goldValue, gameData.start) = (70, 1, 2, true);
        // Sixty-five seconds after the start appears on screen as "1m 5s".
        gameData.endTime = gameData.startTime.AddSeconds(65);
        Commands.Load("GameOver");
        // The fields are score, time, diamonds, gold, an empty field and the best score. The best
        // score of 70 is still shown after a later run scores 0.
        Assert.Equal("Score: 70 / 1m 5s / 1 / 2 /  / 70\n", Commands.Screen());
        Find<GameOver>().Restart();
        Run("wait 2");
        Tagged("Player").GetComponent<PlayerMovement>().Kill(); // caught before the start
        Run("wait 2");
        Assert.Equal("Score: 0 /  / 0 / 0 /  / 70\n", Commands.Screen());
        Run("press Action1");
        // No Transform left in the scene is how these tests recognise the menu.
        Assert.Empty(Object.FindObjectsOfType<Transform>()); // Menu
    }

    [Fact]
    public void QuitInTheGameGoesToTheMenu()
    {
        Play("press Quit");
        Assert.Empty(Object.FindObjectsOfType<Transform>());
    }

    [Fact]
    public void TheMouseTurnsTheBodyAndPitchesTheCameraNoFurtherThanStraightDown()
    {
        Play("mouse 150 -1000");
        // Moving the mouse 150 across turns the player to face -z. The large downward move is held
        // at straight down instead of going past it.
        Assert.True(Tagged("Player").forward == new Vector3(0, 0, -1));
        Assert.True(Find<MouseLook>().transform.forward == new Vector3(0, -1, 0));
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void TheNearestWaypointSkipsADestroyedOne()
    {
        Play();
        WaypointDetectorComponent detector = Find<TrainComponent>().waypointDetector;
        Transform nearest = detector.GetNearestWaypoint();
        Object.Destroy(nearest.gameObject);
        // Object.Destroy takes effect at the end of the frame, so one frame passes before the
        // detector is asked again.
        Run("wait 1");
        // The next waypoint is expected 10 units further along z than the destroyed one.
        Assert.Equal(nearest.position.z + 10, detector.GetNearestWaypoint().position.z);
    }

    [Fact]
    public void TheProgressIconsStayOnTheBar()
    {
        Play();
        Find<LandslideComponent>().enabled = false; // it would set the distance again
        HudComponent hud = Find<HudComponent>();
        hud.SetPlayerDistance(10000);
        Run("wait 200");
        Assert.Equal(400 * 0.95f - 200, hud.playerIcon.localPosition.x, 2);
        hud.SetPlayerDistance(0);
        Run("wait 200");
        Assert.Equal(-200f, hud.playerIcon.localPosition.x, 2);
    }
}
