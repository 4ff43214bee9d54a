using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScriptTests : SceneTest
{
    [Fact]
    public void OptionsMenuTogglesAndEachEffectTurnsOnAndOffWithItsButtonBoldItalic()
    {
        GameObject camera = Scenes.Make("Camera");
        Behaviour[] Effects(GameObject on) => new Behaviour[] { on.AddComponent<AntialiasingAsPostEffect>(), on.AddComponent<FastBloom>(), on.AddComponent<AmbientObscurance>(),
            on.AddComponent<ColorCorrectionCurves>(), on.AddComponent<DepthOfField34>(), on.AddComponent<Vignetting>() };
        Behaviour[] effects = Effects(camera);
        string[] buttons = { "Antialiasing", "Bloom", "Ambient Obscurance", "Color Correction", "Depth of Field", "Vignetting" };
        GameObject panel = Scenes.Make("OptionsPanel", Scenes.Make("Canvas"));
        foreach (string button in buttons) Scenes.Make("Text", Scenes.Make(button, panel)).AddComponent<Text>();
        GameOptions options = Scenes.Make("Options").AddComponent<GameOptions>();
        options.camera = camera.AddComponent<Camera>();
        Engine.Frame(Frame);
        Assert.False(panel.activeSelf);
        options.ToggleOptionsMenu();
        Assert.True(panel.activeSelf);
        options.ToggleOptionsMenu();
        Assert.False(panel.activeSelf);

        System.Action[] toggles = { options.ToggleAntialiasing, options.ToggleBloom, options.ToggleAmbientObscurance,
            options.ToggleColorCorrection, options.ToggleDepthOfField, options.ToggleVignetting };
        for (int i = 0; i < 6; i++)
        {
            Text text = Find<Text>("/Canvas/OptionsPanel/" + buttons[i] + "/Text");
            toggles[i]();
            Assert.True(effects[i].enabled);
            Assert.Equal(FontStyle.BoldAndItalic, text.fontStyle);
            toggles[i]();
            Assert.False(effects[i].enabled);
            Assert.Equal(FontStyle.Normal, text.fontStyle);
        }

        // The flags outlive the scene: options started later show Vignetting, left on, and one press turns it off.
        options.ToggleVignetting();
        GameObject laterCamera = Scenes.Make("Camera");
        effects = Effects(laterCamera);
        GameOptions later = Scenes.Make("Options").AddComponent<GameOptions>();
        later.camera = laterCamera.AddComponent<Camera>();
        Engine.Frame(Frame);
        Assert.Equal(new[] { false, false, false, false, false, true }, effects.Select(e => e.enabled));
        Text vignetting = Find<Text>("/Canvas/OptionsPanel/Vignetting/Text");
        Assert.Equal(FontStyle.BoldAndItalic, vignetting.fontStyle);
        later.ToggleVignetting();
        Assert.False(effects[5].enabled);
        Assert.Equal(FontStyle.Normal, vignetting.fontStyle);
    }

    [Fact]
    public void EachCameraSwitchLeavesExactlyItsCameraEnabled()
    {
        CameraController controller = Scenes.Make("Cameras").AddComponent<CameraController>();
        Camera[] cameras = new Camera[6];
        for (int n = 1; n <= 6; n++)
        {
            cameras[n - 1] = Scenes.Make("Camera" + n).AddComponent<Camera>();
            typeof(CameraController).GetField("camera" + n).SetValue(controller, cameras[n - 1]);
        }
        Engine.Frame(Frame);
        Assert.Equal(new[] { true, false, false, false, false, false }, cameras.Select(c => c.enabled));
        System.Action[] switches = { controller.Camera1, controller.Camera2, controller.Camera3, controller.Camera4, controller.Camera5, controller.Camera6 };
        for (int i = 5; i >= 0; i--)
        {
            switches[i]();
            Assert.Equal(Enumerable.Range(0, 6).Select(n => n == i), cameras.Select(c => c.enabled));
        }
    }

    [Fact]
    public void CarCameraStartsDisabled()
    {
        GameObject car = Scenes.Make("Car");
        Camera camera = Scenes.Make("Camera", car).AddComponent<Camera>();
        car.AddComponent<FinalCarCamera>();
        Engine.Frame(Frame);
        Assert.False(camera.enabled);
    }

    [Fact]
    public void FrameRateShowsTheSmoothedTimeInWhiteGreenOrangeOrRed()
    {
        Scenes.Make("FPS").AddComponent<FPSDisplay>();
        float[] frameTimes = { 1 / 60f, 1 / 30f, 1 / 22f, 1 / 10f };
        Color[] colors = { Color.white, Color.green, new Color(1, 0.5f, 0, 1), Color.red };
        for (int i = 0; i < 4; i++)
        {
            for (int f = 0; f < 200; f++) Engine.Frame(frameTimes[i]);
            Assert.Equal(colors[i], GUI.lastStyle.normal.textColor);
        }
        Assert.Equal("100.0 ms (10 fps)", GUI.lastLabel);
    }

    [Fact]
    public void TextureRepeatsXByY()
    {
        GameObject floor = Scenes.Make("Floor");
        floor.AddComponent<Renderer>();
        SetGrid grid = floor.AddComponent<SetGrid>();
        grid.X = 3;
        grid.Y = 2;
        Engine.Frame(Frame);
        Assert.Equal(new Vector2(3, 2), floor.GetComponent<Renderer>().material.mainTextureScale);
    }

    [Fact]
    public void FirstContactPlaysTheCrashThenHidesTheCarAndRewindsTheClip()
    {
        GameObject car = Scenes.Make("Car");
        Scenes.Box<Collider>(car, 1, 1, 1);
        Animation animation = car.AddComponent<Animation>();
        ParticleSystem smoke = Scenes.Make("Smoke", car).AddComponent<ParticleSystem>();
        car.AddComponent<CollisionStatus>();
        GameObject other = Scenes.Make("Other", null, 5, 0, 0);
        Scenes.Box<Collider>(other, 1, 1, 1);
        GameObject trigger = Scenes.Make("Trigger", null, -5, 0, 0);
        Scenes.Box<Collider>(trigger, 1, 1, 1, true);
        Engine.Frame(Frame);
        other.transform.position = new Vector3(0.5f, 0, 0);
        Engine.Frame(Frame);
        Assert.Equal(1.5f, animation["CarCrash"].speed);
        Assert.Equal(10, smoke.startSize);
        trigger.transform.position = new Vector3(-0.5f, 0, 0);
        Run(0.6f);
        Assert.Single(animation.played);
        Assert.True(car.activeSelf);

        Run(0.2f);
        Assert.False(car.activeSelf);
        Assert.Equal(2, animation.played.Count);
        Assert.Equal(-200, animation["CarCrash"].speed);
        Assert.Equal(animation["CarCrash"].length, animation["CarCrash"].time);
        Assert.Equal(1, smoke.startSize);
    }

    [Fact]
    public void CrossroadHasPedestriansOnlyWhileOneIsInside()
    {
        GameObject crossroad = Scenes.Make("Crossroad");
        Scenes.Box<Collider>(crossroad, 4, 1, 4, true);
        CrossroadCheck check = crossroad.AddComponent<CrossroadCheck>();
        GameObject pedestrian = Scenes.Make("Walker", null, 10, 0, 0, "Pedestrian");
        Scenes.Box<Collider>(pedestrian, 1, 1, 1);
        Scenes.Box<Collider>(Scenes.Make("Car"), 1, 1, 1);
        Engine.Frame(Frame);
        Assert.False(check.HasPedestriansInside());
        pedestrian.transform.position = new Vector3(1, 0, 0);
        Engine.Frame(Frame);
        Assert.True(check.HasPedestriansInside());
        pedestrian.transform.position = new Vector3(10, 0, 0);
        Engine.Frame(Frame);
        Assert.False(check.HasPedestriansInside());
    }

    [Fact]
    public void SpaceOrAClickOnTheObjectPlaysTheDialogue()
    {
        GameObject manager = Scenes.Make("Dialogue");
        AudioSource audio = manager.AddComponent<AudioSource>();
        manager.AddComponent<DialogueManager>();
        TopCamera();
        GameObject speaker = Scenes.Make("Speaker", null, 10, 0, 10);
        Scenes.Box<Collider>(speaker, 2, 2, 2);
        speaker.AddComponent<TestDialogue>().dialogueClip = new AudioClip { name = "Hello" };
        Engine.Frame(Frame);
        Key(KeyCode.Space);
        Assert.Equal("Hello", audio.played.Single().name);
        Click(new Vector3(-10, 0, 10));
        Assert.Single(audio.played);
        Click(new Vector3(10, 0, 10));
        Assert.Equal(2, audio.played.Count);
    }

    [Fact]
    public void GrowScalesUpByOneOverASecondEachTime()
    {
        TestTrigger grower = Scenes.Make("Box").AddComponent<TestTrigger>();
        Engine.Frame(Frame);
        grower.Grow();
        Run(0.5f);
        Assert.Equal(1.5f, grower.transform.localScale.x, 1);
        Run(0.6f);
        Assert.Equal(new Vector3(2, 2, 2), grower.transform.localScale);
        grower.Grow();
        Run(0.5f);
        Assert.Equal(2.5f, grower.transform.localScale.y, 1);
    }

    [Fact]
    public void EachSoundPlaysItsOwnClip()
    {
        SoundState sounds = Scenes.Sounds();
        sounds.Touch1Sound();
        sounds.Score1Sound();
        sounds.Crash1Sound();
        sounds.Crash2Sound();
        sounds.Crash3Sound();
        sounds.Crash4Sound();
        Assert.Equal(new[] { "Touch1", "Score1", "Crash1", "Crash2", "Crash3", "Crash4" }, sounds.GetComponent<AudioSource>().played.Select(c => c.name));
    }
}
