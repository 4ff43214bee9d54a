using System.IO;
using UnityEngine;
using Xunit;

// The stand-in engine's scene is shared state: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene, with no input and no saved progress.</summary>
public abstract class SceneTest
{
    protected const float Frame = 1 / 60f;

    protected SceneTest()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        SavedVariables.Load();
        Variables.currentLevel = 0;
        Input.mouseButton = false;
        Input.keysDown.Clear();
        Time.timeScale = 1;
        Application.quitRequested = false;
        Engine.sceneBuilder = Scenes.Build;
        Engine.Load("Test");
        Engine.Frame(Frame);
    }

    protected static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += Frame) Engine.Frame(Frame);
    }

    protected static void Key(KeyCode key)
    {
        Input.keysDown.Add(key);
        Engine.Frame(Frame);
    }

    /// <summary>Presses the mouse at one screen point, moves to another and releases.</summary>
    protected static void Drag(float x, float y, float toX, float toY)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mouseButton = true;
        Engine.Frame(Frame);
        Input.mousePosition = new Vector3(toX, toY, 0);
        Engine.Frame(Frame);
        Input.mouseButton = false;
        Engine.Frame(Frame);
    }

    /// <summary>A click on the world point, seen by the camera of TopCamera or of Level01.</summary>
    protected static void Click(Vector3 world)
    {
        Drag(400 + world.x * 5, 300 + world.z * 5, 400 + world.x * 5, 300 + world.z * 5);
    }

    protected static void TopCamera()
    {
        Scenes.Make("Main Camera", null, 0, 50, 0, "MainCamera").AddComponent<Camera>().orthographicSize = 60;
    }

    protected static T Find<T>(string path) where T : Component
    {
        return GameObject.Find(path).GetComponent<T>();
    }
}
