using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the game on the stand-in engine at 60 frames a second with scripted input: the menu, a
/// swipe and a click in Level01, the level's end and the way back to the menu.
/// </summary>
public static class Program
{
    const float Frame = 1 / 60f;

    static void Run(float seconds)
    {
        for (float t = 0; t < seconds && !Application.quitRequested; t += Frame) Engine.Frame(Frame);
    }

    static void Press(float x, float y, float toX, float toY)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mouseButton = true;
        Run(0.1f);
        Input.mousePosition = new Vector3(toX, toY, 0);
        Run(0.1f);
        Input.mouseButton = false;
        Run(0.1f);
    }

    static void Key(KeyCode key)
    {
        Input.keysDown.Add(key);
        Run(Frame);
    }

    static T Find<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }

    static void ShowLevel()
    {
        string stars = "";
        foreach (string star in new[] { "Bronze", "Silver", "Gold" })
            stars += Find<Image>("/Canvas/Panel/Current Level/Score/" + star).sprite.name == "star" ? "*" : "-";
        GameObject score = GameObject.Find("/Canvas/Panel/Current Level/Score/FinalScore");
        Console.WriteLine("  {0}: stars {1}, score {2}, {3}", Find<Text>("/Canvas/Panel/Current Level/Level Text").text, stars,
            score.activeSelf ? score.GetComponent<Text>().text : "none", GameObject.Find("/Canvas/Panel/Current Level/Lock").activeSelf ? "locked" : "open");
    }

    public static void Main()
    {
        Engine.sceneBuilder = Scenes.Build;
        Engine.Load("Menu");
        Run(0.5f);
        Console.WriteLine("Scene {0}: New Game", Application.loadedLevelName);
        Find<MenuPanelController>("Menu").ActivatePanel();
        Run(0.5f);
        ShowLevel();
        Console.WriteLine("Play");
        Find<LevelSelectionController>("Menu").PlaySelected();
        Run(1);

        Console.WriteLine("Scene {0}: level {1}; swipe right on the road, the light opens", Application.loadedLevelName, Variables.currentLevel);
        RoadState state = Find<RoadState>("LevelState");
        LightController light = Find<LightController>("RoadLight");
        Press(100, 500, 300, 500);
        Console.WriteLine("  right block shown: {0}, light open: {1}", GameObject.Find("Right Block").activeSelf, light.isOpen);
        Run(3.3f);
        foreach (string car in new[] { "Car1", "Car2", "Car3" })
            Console.WriteLine("  {0} waits at z {1:0.0}, speed {2}", car, Find<NPCAI>(car).transform.position.z, Find<NPCAI>(car).movingSpeed);
        Console.WriteLine("Click on the light");
        Press(430, 225, 430, 225);
        Console.WriteLine("  light open: {0}", light.isOpen);
        for (float t = 0; t < 30 && !state.inScore; t += 0.5f)
        {
            int crashed = state.crashedCars, active = state.activeCars;
            Run(0.5f);
            if (state.crashedCars != crashed || state.activeCars != active)
                Console.WriteLine("  score {0}, active cars {1}, crashed cars {2}", state.currentScore, state.activeCars, state.crashedCars);
        }
        Run(Frame);
        Console.WriteLine("Level over (score state {0}): score {1} saved as {2}/{3}", state.inScore, state.currentScore, Variables.level01Score, Variables.level01MaxScore);
        Find<LevelController>("Scripts").LoadLevel("Menu");
        Run(1);

        Console.WriteLine("Scene {0}", Application.loadedLevelName);
        Find<MenuPanelController>("Menu").ActivatePanel();
        ShowLevel();
        Press(600, 300, 500, 300);
        Run(0.5f);
        ShowLevel();
        Console.WriteLine("Escape, Escape");
        Key(KeyCode.Escape);
        Key(KeyCode.Escape);
        Console.WriteLine("Quit: {0}", Application.quitRequested);
    }
}
