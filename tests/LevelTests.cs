/*
 * Exercises whole-level behaviour through the scene test harness: fading between scenes, reading
 * the level number from the scene name, crash and finish scoring, keeping the best score when a
 * level ends, and the road light and swipe controls. Each test loads or builds a scene, advances
 * time with Run or single Engine.Frame calls, and then asserts on the state the scripts leave
 * behind, such as tags, scores, played clips and active flags. Roads builds the two-road layout
 * with a pathfinder that the car tests share.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
    /// <summary>Two crossing roads, "RoadA" along z and "RoadB" along x, with their pathfinder.</summary>
    public static WaypointPathfinder Roads(int cars, out RoadState state)
    {
        Scenes.Sounds();
        state = Scenes.Make("LevelState").AddComponent<RoadState>();
        // activeCars is set by hand; the crash and finish tests pass 2 and expect it to drop to 1
        // after the first crash or finish.
        state.activeCars = cars;
        // Both roads are 120 units long and centred on the origin, so they cross there; the cars
        // in the tests are placed by their distance from that crossing.
        Scenes.Road("RoadA", new Vector3(0, 0.5f, -60), new Vector3(0, 0.5f, 60), 13);
        Scenes.Road("RoadB", new Vector3(-60, 0.5f, 0), new Vector3(60, 0.5f, 0), 13);
        // The pathfinder fills Map only in its Start, so Map is still null when this returns and
        // is built on the first frame that runs.
        return Scenes.Make("Waypoints").AddComponent<WaypointPathfinder>();
    }

    [Fact]
    public void LevelFadesInThenLoadsAfterAFadeOutEvenPausedReplaysAndExits()
    {
        Engine.Load("Menu");
        Engine.Frame(Frame);
        Image fade = Find<Image>("/Canvas/FadeIn");
        // After a single frame the fade-in has begun but is not yet finished, so its alpha lies
        // strictly between half and fully opaque.
        Assert.InRange(fade.color.a, 0.5f, 0.99f);
        Run(1);
        Assert.False(fade.gameObject.activeSelf);

        // Pausing here shows that the fade-out and the load still proceed while timeScale is 0.
        Time.timeScale = 0;
        Find<LevelController>("Menu").LoadLevel("Level01");
        Assert.True(fade.gameObject.activeSelf);
        // Partway through the fade-out the old scene is still loaded and the image is nearly
        // opaque; 0.2 s later the load has happened.
        Run(0.4f);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(fade.color.a > 0.9f);
        Run(0.2f);
        Assert.Equal("Level01", Application.loadedLevelName);

        RoadState state = Find<RoadState>("LevelState");
        // ReplayLevel reloads the scene, so the frame after it finds a new LevelState object
        // rather than the one held in state.
        Find<LevelController>("Scripts").ReplayLevel();
        Engine.Frame(Frame);
        Assert.NotSame(state, Find<RoadState>("LevelState"));
        // The pause is set again so the next assert can show that ExitApp puts timeScale back to 1
        // as well as asking to quit.
        Time.timeScale = 0;
        Find<LevelController>("Scripts").ExitApp();
        Assert.True(Application.quitRequested);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CurrentLevelComesFromTheSceneName()
    {
        // The scene builder is replaced so the loaded scene holds only the manager; the 7 can then
        // come only from the name "Level07".
        Engine.sceneBuilder = name => Scenes.Make("LevelState").AddComponent<CurrentLevelManager>();
        Engine.Load("Level07");
        Engine.Frame(Frame);
        Assert.Equal(7, Variables.currentLevel);
    }

    [Fact]
    public void PlayerCarCrashingIntoACarOfTheOtherRoadCostsFivePointsNeverBelowZero()
    {
        WaypointPathfinder wpf = Roads(2, out RoadState state);
        // Starting at 7 gives the trace for both crashes: 7 - 5 = 2 after the first, and 2 - 5 is
        // held at 0 rather than -3 after the second.
        state.currentScore = 7;
        // Each pair starts the same distance from the crossing at the origin: Car2 and Car4 are 20
        // units away and Car5 and Car6 are 50, so the second pair meets there later.
        NPCAI car = Scenes.Car("Car2", "Player", 0, -20, 16, wpf, state);
        Scenes.Car("Car4", "NPC", -20, 0, 16, wpf, state);
        Scenes.Car("Car5", "Player", 0, -50, 16, wpf, state);
        Scenes.Car("Car6", "NPC", -50, 0, 16, wpf, state);
        Run(1.2f);
        Assert.Equal(4, car.movingSpeed);
        Assert.Equal("Crashed", car.gameObject.tag);
        Assert.Equal(20, Find<ParticleSystem>("Car2/Part1").startSize);
        Assert.True(car.scoreLabel.activeSelf);
        Assert.Equal("Minus5", car.scoreLabel.GetComponent<Renderer>().material.name);
        Assert.Equal(new[] { "Crash2", "Crash4" }, Find<AudioSource>("Scripts/SoundState").played.ConvertAll(c => c.name));

        // Half a second after the crash, both crashed cars have been removed and the score and
        // counters have settled.
        Run(0.5f);
        Assert.Null(GameObject.Find("Car2"));
        Assert.Null(GameObject.Find("Car4"));
        Assert.Equal(2, state.currentScore);
        Assert.Equal(1, state.activeCars);
        Assert.Equal(1, state.crashedCars);

        // By now the far pair has crashed too, and it plays a third crash clip.
        Run(2.5f);
        Assert.Equal(0, state.currentScore);
        Assert.Equal(2, state.crashedCars);
        Assert.Equal("Crash3", Find<AudioSource>("Scripts/SoundState").played[2].name);
    }

    [Fact]
    public void PlayerCarEnteringTheFinishScoresTenAndLeavesTheActiveCars()
    {
        WaypointPathfinder wpf = Roads(2, out RoadState state);
        NPCAI car = Scenes.Car("Car1", "Player", 0, 30, 10, wpf, state);
        // The finish sits 10 units ahead of the car, which starts at z 30, so one second of
        // running brings the car into its trigger box.
        GameObject finish = Scenes.Make("Finish", null, 0, 0.5f, 40);
        Scenes.Box<Collider>(finish, 6, 2, 1, true);
        finish.AddComponent<FinishBehaviour>().levelState = state.gameObject;
        Run(1);
        Assert.Equal(10, state.currentScore);
        Assert.Equal(1, state.activeCars);
        // Its tag changes from Player to NPC after it scores, which appears to be how it stops
        // counting as an active player car.
        Assert.Equal("NPC", car.gameObject.tag);
        Assert.True(car.scoreLabel.activeSelf);
        Assert.Equal("Plus10", car.scoreLabel.GetComponent<Renderer>().material.name);
        Assert.Equal("Score1", Find<AudioSource>("Scripts/SoundState").played[0].name);
        Run(1);
        Assert.False(car.scoreLabel.activeSelf);
        // The road's last waypoint leads nowhere: the car stays there.
        Run(1);
        // RoadA ends at z 60, so the car comes to rest at that end.
        Assert.Equal(60, car.transform.position.z, 0);
    }

    [Fact]
    public void LevelEndKeepsTheBestScoreWithItsMaximumAndBlocksLightClicks()
    {
        Engine.Load("Level01");
        Engine.Frame(Frame);
        RoadState state = Find<RoadState>("LevelState");
        // The end of the level is forced by setting activeCars to 0 and running one more frame.
        state.currentScore = 20;
        state.activeCars = 0;
        Engine.Frame(Frame);
        Assert.True(state.inScore);
        PlayerPrefs.path = PlayerPrefs.path;
        Assert.Equal(20, PlayerPrefs.GetInt("level01Score"));
        Assert.Equal(30, PlayerPrefs.GetInt("level01MaxScore"));
        // This is the same point the light test clicks to open RoadLight; once the level has
        // ended, the click leaves the light closed.
        Click(new Vector3(6, 0, -15));
        Assert.False(Find<LightController>("RoadLight").isOpen);

        // A replay that ends with a lower score of 10 leaves the stored best at 20.
        Engine.Load("Level01");
        Engine.Frame(Frame);
        Find<RoadState>("LevelState").currentScore = 10;
        Find<RoadState>("LevelState").activeCars = 0;
        Engine.Frame(Frame);
        Assert.Equal(20, Variables.level01Score);
    }

    [Fact]
    public void RoadLightOpensAndClosesOnClickAndTurnsItselfOffWithAFlicker()
    {
        Engine.Load("Level01");
        Engine.Frame(Frame);
        Assert.False(GameObject.Find("/RoadLight/Light").activeSelf);
        // The level is reloaded and the light's settings are changed before the first frame, so
        // the light's start-up code sees the new values.
        Engine.Load("Level01");
        LightController light = Find<LightController>("RoadLight");
        light.daynight = 2;
        light.timeToOff = 2;
        Engine.Frame(Frame);
        Assert.True(light.light.activeSelf && light.point_light.activeSelf);

        // With timeToOff at 2, the light is already off well before these 4 s are up.
        Run(4);
        Assert.False(light.isOpen);
        Click(new Vector3(6, 0, -15));
        Assert.True(light.isOpen && light.point_light.activeSelf);
        // While the light is open its particle size is 0; it returns to 2 once the light turns
        // itself off.
        Assert.Equal(0, light.light.GetComponent<ParticleSystem>().startSize);
        // Trace after the click: still open at 1.8 s, off at 2.2 s, briefly on again at 2.7 s as a
        // flicker, and off for good with point_light at 3.7 s.
        Run(1.8f);
        Assert.True(light.isOpen);
        Run(0.4f);
        Assert.False(light.isOpen);
        Run(0.5f);
        Assert.True(light.isOpen);
        Run(1);
        Assert.False(light.isOpen || light.point_light.activeSelf);
        Assert.Equal(2, light.light.GetComponent<ParticleSystem>().startSize);

        // Two clicks in a row open and then close the light again.
        Click(new Vector3(6, 0, -15));
        Click(new Vector3(6, 0, -15));
        Assert.False(light.isOpen);
        // While the tutorial is running, clicks are ignored.
        Find<RoadState>("LevelState").inTutorial = true;
        Click(new Vector3(6, 0, -15));
        Assert.False(light.isOpen);
    }

    [Fact]
    public void SwipesOnTheRoadShowABlockTurnTheArrowAndOpenTheLightATapTogglesIt()
    {
        Engine.Load("Level01");
        Engine.Frame(Frame);
        MouseCommands commands = Find<MouseCommands>("Scripts");
        LightController light = Find<LightController>("RoadLight");
        Animation arrow = commands.directionArrow.GetComponent<Animation>();

        // Drag works in screen pixels; a 200-pixel swipe to the right shows the right block, plays
        // the arrow clip at speed 2, and opens the light.
        Drag(100, 500, 300, 500);
        Assert.True(commands.rightBlock.activeSelf);
        Assert.False(commands.leftBlock.activeSelf);
        Assert.Equal("DirectionCenterToRight", arrow.played[arrow.played.Count - 1]);
        Assert.Equal(2, arrow["DirectionCenterToRight"].speed);
        Assert.True(light.isOpen);

        light.CloseLight();
        Drag(300, 500, 100, 500);
        Assert.True(commands.leftBlock.activeSelf);
        Assert.False(commands.rightBlock.activeSelf);
        Assert.Equal("DirectionRightToLeft", arrow.played[arrow.played.Count - 1]);
        Assert.Equal(4.5f, arrow["DirectionRightToLeft"].speed);
        Assert.True(light.isOpen);

        // A mostly vertical drag hides both blocks and plays the centre-to-left clip at a negative
        // speed, that is, backwards.
        Drag(100, 400, 100, 550);
        Assert.False(commands.leftBlock.activeSelf || commands.rightBlock.activeSelf);
        Assert.Equal("DirectionCenterToLeft", arrow.played[arrow.played.Count - 1]);
        Assert.Equal(-2, arrow["DirectionCenterToLeft"].speed);

        // A drag of zero length acts as a tap, and each tap toggles the light.
        Drag(100, 500, 100, 500);
        Assert.False(light.isOpen);
        Drag(100, 500, 100, 500);
        Assert.True(light.isOpen);

        light.CloseLight();
        // During the tutorial a swipe neither opens the light nor shows a block.
        Find<RoadState>("LevelState").inTutorial = true;
        Drag(100, 500, 300, 500);
        Assert.False(light.isOpen || commands.rightBlock.activeSelf);
    }
}
