/*
 * Switches the main menu between its title objects and the level panel. ActivatePanel shows the
 * panel, hides the title, new game and exit objects and plays the level preview animation;
 * DeactivatePanel reverses this. Escape acts like DeactivatePanel while the panel is active and
 * quits the application otherwise.
 */
using UnityEngine;

public class MenuPanelController : MonoBehaviour {
	public GameObject levelPanel;
	public GameObject newGameButton;
	public GameObject exitButton;
	public GameObject title;
	public LevelSelectionController levelSelectionController;

	bool start;

	void Start () {
		start = true;
	}

	void Update () {
		if (start) {
			levelPanel.SetActive(false);
			start = false;
		}

		if (Input.GetKeyDown(KeyCode.Escape) && levelPanel.active) {
			levelPanel.SetActive(false);
			exitButton.SetActive(true);
			newGameButton.SetActive(true);
			title.SetActive(true);
		}
		else if (Input.GetKeyDown(KeyCode.Escape) && !levelPanel.active) {
			Application.Quit();
		}
	
	}

	public void ActivatePanel() {
		levelPanel.SetActive (true);
		exitButton.SetActive (false);
		newGameButton.SetActive (false);
		title.SetActive (false);
		levelSelectionController.PlayBoingAnimation ();
	}

	public void DeactivatePanel() {
		levelPanel.SetActive (false);
		exitButton.SetActive (true);
		newGameButton.SetActive (true);
		title.SetActive(true);
	}
}
