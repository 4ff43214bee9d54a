/*
 * Loads a named scene after a short fade, quits, or reloads the current scene; LoadLevel starts
 * the fade and arms the timer that Update watches.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {
    // Delay var
    private FadeIn fadePanel;
    private float timer;
    private string name_level;

    // Use this for initialization
    void Start()
    {
        timer = 0f;
        fadePanel = GameObject.Find("/Canvas/FadeIn").GetComponent<FadeIn>();
    }

    // Update is called once per frame
    void Update()
    {
        // Only a timer set by LoadLevel passes this check; starting from 1, the scene loads after
        // about 0.5 seconds of scaled time.
        if (timer > 0.9)
        {
            timer += Time.deltaTime;
            if (timer > 1.5f)
            {
                Application.LoadLevel(name_level);
            }
        }
    }
    public void LoadLevel(string name)
    {
        // Resetting the time scale lets a paused game still advance the timer that Update uses.
        Time.timeScale = 1;

        // Restart time
        timer = 1;

        // Activate Panel and then start fade out
        fadePanel.activatePanel();
        fadePanel.state = 2;
        fadePanel.fadeOutTime = Time.deltaTime;
        fadePanel.fadeOutTimeMax = Time.deltaTime+2f;
        
        name_level = name;

        Debug.Log("LevelController name_level");


    }

    public void ExitApp()
    {
        Time.timeScale = 1;
        Application.Quit();
    }

    public void ReplayLevel()
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevelName);
    }

}
