using System.Linq;
using UnityEngine;
using Xunit;

public class TrafficTests : SceneTest
{
    static WaypointNode Node(float x, float z, params WaypointNode[] neighbors)
    {
        WaypointNode node = Scenes.Make("Waypoint", null, x, 0, z, "Waypoint").AddComponent<WaypointNode>();
        node.neighbors.AddRange(neighbors);
        return node;
    }

    static GameObject Trigger(string name, string tag, float x, float y, float z, float size)
    {
        GameObject o = Scenes.Make(name, null, x, y, z, tag);
        Scenes.Box<Collider>(o, size, 2, size, true);
        return o;
    }

    [Fact]
    public void CarsWaitInTheTutorialFollowTheRoadStopAtTheLightQueueRestartAndVanish()
    {
        Engine.Load("Level01");
        RoadState state = Find<RoadState>("LevelState");
        state.inTutorial = true;
        Object.Destroy(GameObject.Find("Car4"));
        Run(1);
        NPCAI car1 = Find<NPCAI>("Car1"), car2 = Find<NPCAI>("Car2");
        Assert.Equal(-40, car1.transform.position.z);

        state.inTutorial = false;
        Find<LightController>("RoadLight").OpenLight();
        Run(4);
        Assert.Equal(0, car1.movingSpeed);
        Assert.Equal(-16.5f, car1.transform.position.z, 1);
        Assert.Equal(0, car2.movingSpeed);
        Assert.Equal(-18.5f, car2.transform.position.z, 1);

        Find<LightController>("RoadLight").CloseLight();
        Run(0.3f);
        Assert.Equal(10, car1.movingSpeed);
        Assert.Equal(0, car2.movingSpeed);
        Run(0.3f);
        Assert.Equal(10, car2.movingSpeed);
        Run(7);
        Assert.Null(GameObject.Find("Car1"));
        Assert.Equal(0, car1.transform.position.x);
    }

    [Fact]
    public void CarsBlinkIntoATurnLookAheadAndResnapAtAnObstacle()
    {
        WaypointPathfinder wpf = LevelTests.Roads(2, out RoadState state);
        WaypointNode turn = GameObject.Find("RoadA10").GetComponent<WaypointNode>();
        turn.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 1));
        // A waypoint turned a quarter round still leads straight on.
        GameObject.Find("RoadB3").transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
        // The turn leads on to the map's first waypoint.
        turn.neighbors[0] = GameObject.Find("RoadA0").GetComponent<WaypointNode>();
        turn.neighbors[0].transform.position = new Vector3(10, 0.5f, 30);
        NPCAI car = Scenes.Car("Car1", "Player", 0, 10, 10, wpf, state);
        NPCAI other = Scenes.Car("Car2", "Player", -40, 0, 10, wpf, state);
        Trigger("Block", "Obstacle", -24, 0.5f, 0, 1);
        ParticleSystem right = car.YellowLightRight.GetComponent<ParticleSystem>();
        int on = 0, off = 0;
        float furthest = -40;
        bool backed = false;
        for (float t = 0; t < 2.8f; t += Frame)
        {
            Engine.Frame(Frame);
            if (car.transform.position.z > 21) (right.maxParticles == 4 ? ref on : ref off)++;
            Assert.Equal(0, car.YellowLightLeft.GetComponent<ParticleSystem>().maxParticles);
            Assert.Equal(0, other.YellowLightRight.GetComponent<ParticleSystem>().maxParticles);
            backed |= other.transform.position.x < furthest;
            furthest = System.Math.Max(furthest, other.transform.position.x);
        }
        Assert.True(on > 10 && off > 10);
        Assert.True(car.transform.rotation.y > 0.2f);
        Assert.True(furthest < -24 && backed);
    }

    static NPCAIbox BoxCar(string name, string tag, float x, float z, WaypointPathfinder wpf, RoadState state)
    {
        GameObject car = Scenes.Make(name, null, x, 0.5f, z, tag);
        Scenes.Box<CharacterController>(car, 2, 1, 2, true);
        NPCAIbox ai = car.AddComponent<NPCAIbox>();
        ai.movingSpeed = 10;
        ai.wpf = wpf;
        ai.roadState = state;
        ai.YellowLightLeft = Scenes.Make("Left", car);
        ai.YellowLightRight = Scenes.Make("Right", car);
        Scenes.Make("Smoke", car).AddComponent<ParticleSystem>();
        ai.zone = Trigger("Zone", "Untagged", x, 0.5f, z, 6).AddComponent<NPCzoneState>();
        return ai;
    }

    [Fact]
    public void BoxCarsCountThroughTheirZoneSignalSpinOutAtContactAndLeaveAtGoalOrDestroyLine()
    {
        WaypointPathfinder wpf = LevelTests.Roads(2, out RoadState state);
        state.currentScore = 7;
        GameObject.Find("RoadA5").transform.rotation = Quaternion.LookRotation(new Vector3(-1, 0, 1));
        GameObject.Find("RoadB5").transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
        NPCAIbox player = BoxCar("Box1", "Player", 0, -20, wpf, state);
        NPCAIbox npc = BoxCar("Box2", "NPC", -20, 0, wpf, state);
        NPCAIbox last = BoxCar("Box3", "Player", 0, 36, wpf, state);
        NPCAIbox end = BoxCar("Box4", "NPC", 56, 0, wpf, state);
        GameObject finish = Scenes.Make("Finish", null, 0, 0.5f, 40);
        Scenes.Box<Collider>(finish, 6, 2, 1, true);
        finish.AddComponent<FinishBehaviour>().levelState = state.gameObject;
        Trigger("DestroyLine", "DestroyLine", 0, 0.5f, 52, 4);
        Engine.Frame(Frame);
        Assert.Equal(1, player.zone.canSpawn);
        Run(0.7f);
        Assert.Equal(0, player.zone.canSpawn);
        Assert.True(player.YellowLightLeft.activeSelf && !player.YellowLightRight.activeSelf);
        Assert.False(npc.YellowLightRight.activeSelf);
        Assert.Equal("NPC", last.gameObject.tag);
        Assert.Equal(1, state.activeCars);
        Assert.Equal(17, state.currentScore);
        Assert.Equal("Score1", Find<AudioSource>("Scripts/SoundState").played[0].name);

        Run(1.3f);
        Assert.Null(GameObject.Find("Box3"));
        Assert.NotEqual(0, player.transform.rotation.y);
        Run(0.5f);
        Assert.Null(GameObject.Find("Box1"));
        Assert.Null(GameObject.Find("Box2"));
        Assert.Equal(60, end.transform.position.x, 0);
        Assert.Equal(12, state.currentScore);
        Assert.Equal(0, state.activeCars);
        Assert.Equal(1, state.crashedCars);
    }

    [Fact]
    public void HintsAreClonedAfterASecondAndOnRequestRunToTheObjectiveAndGo()
    {
        WaypointPathfinder wpf = LevelTests.Roads(1, out RoadState state);
        state.inTutorial = true;
        Trigger("Objective", "Objective", 0, 0.5f, 10, 4);
        HintSpawner spawner = Scenes.Make("Hints").AddComponent<HintSpawner>();
        spawner.state = state;
        GameObject hint = Scenes.Make("Hint", spawner.gameObject, 0, 0.5f, -20, "Hint");
        Scenes.Box<CharacterController>(hint, 1, 1, 1);
        HintAI template = hint.AddComponent<HintAI>();
        template.wpf = wpf;
        template.movingSpeed = 20;
        // A hint that reaches the road's last waypoint stays there.
        HintAI stray = Scenes.Make("Stray", null, 0, 0.5f, 56).AddComponent<HintAI>();
        Scenes.Box<CharacterController>(stray.gameObject, 1, 1, 1);
        stray.wpf = wpf;
        stray.movingSpeed = 20;
        Run(1.5f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Hint"));
        Assert.Equal(60, stray.transform.position.z, 0);

        state.inTutorial = false;
        Run(1.1f);
        GameObject clone = GameObject.FindGameObjectsWithTag("Hint").Single();
        Run(2);
        Assert.False(clone.GetComponent<CharacterController>().enabled);
        Assert.Equal(7.5f, clone.transform.position.z, 0.5f);
        spawner.ShowHint();
        spawner.ShowHint();
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Hint").Length);
        Run(5.2f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Hint"));
        spawner.ShowHint();
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Hint").Length);
    }

    static WaypointPlayer WaypointCar(float x, float z)
    {
        GameObject car = Scenes.Make("Car", null, x, 1, z, "Player");
        Scenes.Box<CharacterController>(car, 1, 1, 1, true);
        car.AddComponent<LineRenderer>();
        car.AddComponent<Animation>();
        Scenes.Make("Smoke", car).AddComponent<ParticleSystem>();
        return car.AddComponent<WaypointPlayer>();
    }

    [Fact]
    public void WaypointCarDrivesTheWaypointsInOrderDrawsItsPathAndLeavesAtTheObjectiveOrAfterACrash()
    {
        RoadState state = Scenes.Make("LevelState").AddComponent<RoadState>();
        state.activeCars = 3;
        // The waypoints to drive through, in order, and a corner between the first two.
        WaypointNode[] route = { Node(0, 0), Node(10, 10), Node(10, 20) };
        WaypointNode corner = Node(0, 10, route[1]);
        route[0].neighbors.Add(corner);
        route[1].neighbors.Add(route[2]);
        Trigger("Objective", "Objective", 10, 1, 20, 1);
        WaypointPlayer car = WaypointCar(0, -2);
        WaypointPlayer crashing = WaypointCar(30, 30);
        Trigger("Truck", "NPCLeft", 30, 1, 30, 1);
        LineRenderer line = car.GetComponent<LineRenderer>();
        Engine.Frame(Frame);
        Assert.Equal(new Vector3(0, 1, 0), line.positions.Last());
        Assert.Equal("CarCrash", crashing.GetComponent<Animation>().played.Single());

        bool passedWaypoint = false;
        float nearestCorner = 100;
        for (float t = 0; t < 5 && car; t += Frame)
        {
            Engine.Frame(Frame);
            passedWaypoint |= Mathf.Abs(car.transform.position.x - 10) < 0.5f && Mathf.Abs(car.transform.position.z - 10) < 0.5f;
            nearestCorner = System.Math.Min(nearestCorner, Vector3.Distance(car.transform.position - Vector3.up, corner.position));
            if (t > 0.75f && t < 0.8f) Assert.Equal(2, state.activeCars);
        }
        Assert.True(passedWaypoint);
        Assert.True(nearestCorner < 1);
        Assert.Null(GameObject.Find("Car"));
        Assert.Equal(1, state.activeCars);
    }

    [Fact]
    public void ChaserTakesTheShorterRouteToThePlayerAndReplansEverySecond()
    {
        WaypointNode far = Node(10, 20), near = Node(0, 15), goal = Node(0, 30, far, near);
        WaypointNode start = Node(0, 0, far, near);
        far.neighbors.AddRange(new[] { start, goal });
        near.neighbors.AddRange(new[] { start, goal });
        // A spur off the start, the nearest waypoint once the chaser is on its way.
        start.neighbors.Add(Node(-4, 8, start));
        GameObject player = Scenes.Make("Player", null, 0, 0, 30);
        SimpleAI chaser = Scenes.Make("Chaser").AddComponent<SimpleAI>();
        chaser.player = player;
        Engine.Frame(Frame);
        Assert.Equal(new[] { near.position, goal.position }, chaser.Path);

        bool turnedBack = false;
        for (float t = 0; t < 1.2f; t += Frame)
        {
            float z = chaser.transform.position.z;
            Engine.Frame(Frame);
            turnedBack |= chaser.transform.position.z < z;
        }
        Assert.False(turnedBack);
        Assert.Equal(0, chaser.transform.position.x);
        player.transform.position = new Vector3(10, 0, 20);
        Run(1);
        Assert.Equal(player.transform.position, chaser.Path.Last());
        Run(3);
        Assert.Equal(player.transform.position, chaser.transform.position);
        // A player standing off the graph beside the last waypoint: the chaser stays with it.
        player.transform.position = new Vector3(1, 0, 33);
        Run(3);
        for (float t = 0; t < 2.2f; t += Frame)
        {
            Engine.Frame(Frame);
            Assert.Equal(player.transform.position, chaser.transform.position);
        }
    }
}
