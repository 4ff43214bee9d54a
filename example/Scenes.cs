using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in code the way the editor laid them out: the objects, their names, tags and
/// hierarchy, the components and the inspector values that the scripts look up.
/// </summary>
public static class Scenes
{
    public static void Build(string name)
    {
        if (name == "Menu") Menu();
        else if (name == "Level01") Level01();
    }

    public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, z);
        if (parent != null) o.transform.parent = parent.transform;
        return o;
    }

    public static T Box<T>(GameObject o, float sx, float sy, float sz, bool trigger = false) where T : Collider, new()
    {
        T box = o.AddComponent<T>();
        box.size = new Vector3(sx, sy, sz);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>"Scripts/SoundState" with its six clips.</summary>
    public static SoundState Sounds()
    {
        GameObject o = Make("SoundState", Make("Scripts"));
        o.AddComponent<AudioSource>();
        SoundState sounds = o.AddComponent<SoundState>();
        sounds.touch1 = new AudioClip { name = "Touch1" };
        sounds.score1 = new AudioClip { name = "Score1" };
        sounds.crash1 = new AudioClip { name = "Crash1" };
        sounds.crash2 = new AudioClip { name = "Crash2" };
        sounds.crash3 = new AudioClip { name = "Crash3" };
        sounds.crash4 = new AudioClip { name = "Crash4" };
        return sounds;
    }

    /// <summary>"Canvas" with its "FadeIn" panel.</summary>
    public static GameObject Canvas()
    {
        GameObject canvas = Make("Canvas");
        GameObject fade = Make("FadeIn", canvas);
        fade.AddComponent<Image>();
        fade.AddComponent<FadeIn>();
        return canvas;
    }

    public static void Menu()
    {
        Sounds();
        GameObject canvas = Canvas();
        GameObject title = Make("Title", canvas);
        GameObject newGame = Make("New Game", canvas);
        GameObject exit = Make("Exit", canvas);
        GameObject panel = Make("Panel", canvas);
        GameObject level = Make("Current Level", panel);
        level.AddComponent<Image>();
        level.AddComponent<Animation>();
        Make("Level Text", level).AddComponent<Text>();
        Make("Lock", level);
        GameObject score = Make("Score", level);
        foreach (string star in new[] { "Bronze", "Silver", "Gold" }) Make(star, score).AddComponent<Image>();
        Make("FinalScore", score).AddComponent<Text>();
        Make("Previous Level", panel);
        Make("Next Level", panel);

        GameObject menu = Make("Menu");
        LevelSelectionController selection = menu.AddComponent<LevelSelectionController>();
        selection.level = level;
        selection.levelPreview = Enumerable.Range(1, 16).Select(n => "Previews/Level" + n.ToString("00")).ToArray();
        MenuPanelController panelController = menu.AddComponent<MenuPanelController>();
        panelController.levelPanel = panel;
        panelController.newGameButton = newGame;
        panelController.exitButton = exit;
        panelController.title = title;
        panelController.levelSelectionController = selection;
        menu.AddComponent<LevelController>();
    }

    /// <summary>A road of waypoints from one point to another, each leading to the next, under a
    /// parent whose tag names the road.</summary>
    public static WaypointNode[] Road(string name, Vector3 from, Vector3 to, int count)
    {
        GameObject road = Make(name, tag: name);
        var nodes = new WaypointNode[count];
        for (int i = 0; i < count; i++)
        {
            Vector3 p = Vector3.Lerp(from, to, i / (float)(count - 1));
            nodes[i] = Make(name + i, road, p.x, p.y, p.z, "Waypoint").AddComponent<WaypointNode>();
            if (i > 0) nodes[i - 1].neighbors.Add(nodes[i]);
        }
        return nodes;
    }

    /// <summary>A car with NPCAI, its four signals, its smoke ("Part1") and its score label.</summary>
    public static NPCAI Car(string name, string tag, float x, float z, float speed, WaypointPathfinder wpf, RoadState state)
    {
        GameObject car = Make(name, null, x, 0.5f, z, tag);
        Box<CharacterController>(car, 2, 1, 2, true);
        NPCAI ai = car.AddComponent<NPCAI>();
        ai.movingSpeed = speed;
        ai.wpf = wpf;
        ai.roadState = state;
        ai.YellowLightLeft = Make("YellowLightLeft", car);
        ai.YellowLightRight = Make("YellowLightRight", car);
        ai.YellowLightLeft2 = Make("YellowLightLeft2", car);
        ai.YellowLightRight2 = Make("YellowLightRight2", car);
        foreach (GameObject signal in new[] { ai.YellowLightLeft, ai.YellowLightRight, ai.YellowLightLeft2, ai.YellowLightRight2 })
            signal.AddComponent<ParticleSystem>();
        Make("Part1", car).AddComponent<ParticleSystem>();
        ai.scoreLabel = Make("ScoreLabel", car);
        ai.scoreLabel.AddComponent<Renderer>();
        ai.materials = new[] { new Material { name = "Plus10" }, new Material { name = "Minus5" } };
        return ai;
    }

    /// <summary>Two crossing roads: three player cars on road A toward the finish, behind a road
    /// light, and a car of road B across their way.</summary>
    public static void Level01()
    {
        GameObject scripts = Sounds().transform.parent.gameObject;
        Canvas();
        GameObject levelState = Make("LevelState");
        RoadState state = levelState.AddComponent<RoadState>();
        state.activeCars = 3;
        levelState.AddComponent<CurrentLevelManager>();

        Make("Main Camera", null, 0, 50, 0, "MainCamera").AddComponent<Camera>().orthographicSize = 60;
        Box<Collider>(Make("Road", null, 0, -1, 0), 400, 1, 400);

        WaypointPathfinder wpf = Make("Waypoints").AddComponent<WaypointPathfinder>();
        Road("RoadA", new Vector3(0, 0.5f, -60), new Vector3(0, 0.5f, 60), 13);
        Road("RoadB", new Vector3(-60, 0.5f, 0), new Vector3(60, 0.5f, 0), 13);

        Car("Car1", "Player", 0, -40, 10, wpf, state);
        Car("Car2", "Player", 0, -50, 10, wpf, state);
        Car("Car3", "Player", 0, -60, 10, wpf, state);
        Car("Car4", "NPC", -70, 0, 10, wpf, state);

        GameObject roadLight = Make("RoadLight", null, 6, 0.5f, -15, "Light");
        Box<Collider>(roadLight, 2, 2, 2);
        LightController lightController = roadLight.AddComponent<LightController>();
        lightController.light = Make("Light", roadLight, 6, 3, -15);
        lightController.light.AddComponent<ParticleSystem>();
        lightController.point_light = Make("Point Light", roadLight, 0, 0.5f, -15, "Light");
        Box<Collider>(lightController.point_light, 4, 2, 1, true);
        lightController.daynight = 1;
        lightController.timeToOff = 30;
        lightController.roadState = state;

        scripts.AddComponent<LevelController>();
        MouseCommands commands = scripts.AddComponent<MouseCommands>();
        commands.rightBlock = Make("Right Block", null, 30, 0.5f, 30, "Obstacle");
        commands.leftBlock = Make("Left Block", null, -30, 0.5f, 30, "Obstacle");
        commands.roadLight = roadLight;
        commands.directionArrow = Make("Direction Arrow");
        commands.directionArrow.AddComponent<Animation>();
        commands.roadState = state;

        GameObject finish = Make("Finish", null, 0, 0.5f, 40);
        Box<Collider>(finish, 6, 2, 1, true);
        finish.AddComponent<FinishBehaviour>().levelState = levelState;
        Box<Collider>(Make("DestroyLineA", null, 0, 0.5f, 52, "DestroyLine"), 6, 2, 1, true);
        Box<Collider>(Make("DestroyLineB", null, 52, 0.5f, 0, "DestroyLine"), 1, 2, 6, true);
    }
}
