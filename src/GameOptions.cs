using UnityEngine;
using UnityEngine.UI;

/**
 * 	Handles visual effects in game, uses Unity's Effects
 * 		
 * 		02/06/2016	Created class
 * 		10/06/2016	Added methods to toggle buttons and effects
 **/

public class GameOptions : MonoBehaviour {
	//Properties of effects
	public static bool antialiasing = false;
	/// <summary>
	/// These flags are static, so they outlive this component and any scene reload. Start applies
	/// them to the camera and the buttons.
	/// </summary>
	public static bool bloom;
	public static bool ambientObscurance;
	public static bool colorCorrection;
	public static bool depthOfField;
	public static bool vignetting;
	public static float focalDistance;
	public static float smoothness;
	public static float vignettingValues;

	//Reference to camera in game
	public Camera camera;
	//References to Unity's effects
	private AntialiasingAsPostEffect antialiasingGO;
	/// <summary>
	/// Each effect must be on the assigned camera. A missing one stays null, and its toggle then
	/// throws.
	/// </summary>
	private FastBloom bloomGO;
	private AmbientObscurance ambObscGO;
	private ColorCorrectionCurves colorCorrGO;
    private DepthOfField34 depthOfFGO;
	private Vignetting vignettingGO;

	//Flag indicating if the options menu is active or not
	public bool isMenuToggled;

	//References to the options menu and every button inside it
	private GameObject menu;
	private Text aa;
	private Text bloomButton;
	private Text ao;
	private Text cc;
	private Text dof;
	private Text vig;

	// Use this for initialization
	void Start () {
		//Get effects settings
		antialiasingGO = camera.GetComponent<AntialiasingAsPostEffect>();
		bloomGO = camera.GetComponent<FastBloom>();
		ambObscGO = camera.GetComponent<AmbientObscurance>();
		colorCorrGO = camera.GetComponent<ColorCorrectionCurves>();
		depthOfFGO = camera.GetComponent<DepthOfField34>();
		vignettingGO = camera.GetComponent<Vignetting>();
		//Options menu is never toggled on start
		isMenuToggled = false;

		//Get references to every button as text components
		menu = GameObject.Find("/Canvas/OptionsPanel");
		// GameObject.Find skips inactive objects, so the panel must be active in the scene until
		// these lookups finish. It is hidden only after them. Renaming any of these hierarchy
		// paths makes Find return null and GetComponent throw.
		aa = GameObject.Find("/Canvas/OptionsPanel/Antialiasing/Text").GetComponent<Text>();
		bloomButton = GameObject.Find("/Canvas/OptionsPanel/Bloom/Text").GetComponent<Text>();
		ao = GameObject.Find("/Canvas/OptionsPanel/Ambient Obscurance/Text").GetComponent<Text>();
		cc = GameObject.Find("/Canvas/OptionsPanel/Color Correction/Text").GetComponent<Text>();
		dof = GameObject.Find("/Canvas/OptionsPanel/Depth of Field/Text").GetComponent<Text>();
		vig = GameObject.Find("/Canvas/OptionsPanel/Vignetting/Text").GetComponent<Text>();

		//Apply the effects kept from before: each toggle flips its flag, so flip it first
		antialiasing = !antialiasing; ToggleAntialiasing();
		bloom = !bloom; ToggleBloom();
		ambientObscurance = !ambientObscurance; ToggleAmbientObscurance();
		colorCorrection = !colorCorrection; ToggleColorCorrection();
		depthOfField = !depthOfField; ToggleDepthOfField();
		vignetting = !vignetting; ToggleVignetting();

		//Hide the options menu on start
		menu.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// All toggles follow one pattern: flip the flag, show "on" as bold italic and "off" as normal,
	/// then enable the effect from the flag.
	/// </summary>
	public void ToggleAntialiasing(){

		if (antialiasing == true) {
			antialiasing = false;
			aa.fontStyle = FontStyle.Normal;
		}	else{
			antialiasing = true;
			aa.fontStyle = FontStyle.BoldAndItalic;
		}

		antialiasingGO.enabled = antialiasing;
	}

	public void ToggleBloom(){

		if (bloom == true) {
			bloom = false;
			bloomButton.fontStyle = FontStyle.Normal;
		}	else{
			bloom = true;
			bloomButton.fontStyle = FontStyle.BoldAndItalic;
		}

		bloomGO.enabled = bloom;
	}

	public void ToggleAmbientObscurance(){

		if (ambientObscurance == true) {
			ambientObscurance = false;
			ao.fontStyle = FontStyle.Normal;
		}	else{
			ambientObscurance = true;
			ao.fontStyle = FontStyle.BoldAndItalic;
		}

		ambObscGO.enabled = ambientObscurance;
	}

	public void ToggleColorCorrection(){
		
		if (colorCorrection == true) {
			colorCorrection = false;
			cc.fontStyle = FontStyle.Normal;
		}	else{
			colorCorrection = true;
			cc.fontStyle = FontStyle.BoldAndItalic;
		}

		colorCorrGO.enabled = colorCorrection;
	}

	public void ToggleDepthOfField(){
		
		if (depthOfField == true) {
			depthOfField = false;
			dof.fontStyle = FontStyle.Normal;
		}	else{
			depthOfField = true;
			dof.fontStyle = FontStyle.BoldAndItalic;
		}

		depthOfFGO.enabled = depthOfField;
	}

	public void ToggleVignetting(){
		
		if (vignetting == true) {
			vignetting = false;
			vig.fontStyle = FontStyle.Normal;
		}	else{
			vignetting = true;
			vig.fontStyle = FontStyle.BoldAndItalic;
		}

		vignettingGO.enabled = vignetting;
	}

	public void ToggleOptionsMenu(){
		// The direction comes from the panel's own active state, not from isMenuToggled.
		if (menu.activeSelf == true) {
			menu.SetActive (false);
		}	else{
			menu.SetActive (true);
		}
	}
}
