/*
 * Runs the level-select screen. A horizontal mouse drag, or a direct call, steps a 1-based current
 * level through the previews in levelPreview, and each step refreshes the label, preview image,
 * star rating and lock state. Start loads saved data, copies the sixteen per-level scores into
 * scoreArray and draws level 1. Update turns a finished drag into a signed step count and spends
 * it one step at a time. NextLevel and PreviousLevel move the level, keep Variables.currentLevel
 * in step and call HandleScore, which calls SetScore for the stars and uses scoreArray to decide
 * the lock. PlaySelected loads the level's scene only when that same lock rule allows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionController : MonoBehaviour {
	public GameObject level;
	bool firstAnimation;
	float timer;
	int numberOfLevels;
	public string[] levelPreview;

	/// <summary>
	/// Press and release positions of the current drag; zeroTouch, the zero vector, marks a
	/// position as not yet recorded.
	/// </summary>
	Vector3 firstTouch;
	Vector3 upTouch;
	Vector3 zeroTouch;
	
	/// <summary>
	/// 1-based index of the shown level. levelPreview and scoreArray are read at currentLevel - 1,
	/// and NextLevel and PreviousLevel only move it while it stays between 1 and numberOfLevels.
	/// </summary>
	int currentLevel = 1;
	/// <summary>
	/// Pending signed step count from a drag: positive steps forward, negative steps back, with a
	/// size of 1, 2 or 4. Zero means nothing is pending.
	/// </summary>
	int numberSelection;
	float timerForSelection;
	/// <summary>
	/// Seconds since the last step of a multi-step run; later steps wait until this passes 0.15.
	/// </summary>
	float timerForSelectionChange;
	/// <summary>
	/// Steps already taken in the current multi-step run; the run ends when this reaches the size
	/// of numberSelection.
	/// </summary>
	int counter;
	/// <summary>
	/// Per-level scores copied from Variables in Start, where index i holds level i + 1. A 0 marks
	/// a level as unscored, and only ResetGameScore replaces this copy.
	/// </summary>
	int[] scoreArray;
	
	GameObject lockImage;
	GameObject panel;

	SoundState soundState;

	void Start() {
		soundState = GameObject.Find("Scripts/SoundState").GetComponent<SoundState>();
		SavedVariables.Load ();
		level.GetComponentInChildren<Text>().text = "Level " + currentLevel;
		Sprite levelSprite = Resources.Load<Sprite>(levelPreview[currentLevel - 1]);	
		level.GetComponent<Image>().sprite = levelSprite;
		firstAnimation = true;
		// The level 1 preview above needs entries in levelPreview; an empty array throws there.
		timer = Time.deltaTime;
		Variables.currentLevel = currentLevel;
		numberOfLevels = levelPreview.Length;

		firstTouch = new Vector3 (0, 0, 0);
		upTouch = new Vector3 (0, 0, 0);
		zeroTouch = new Vector3 (0, 0, 0);

		numberSelection = 0;
		timerForSelection = 0.0f;
		timerForSelectionChange = 0.0f;
		counter = 0;

		panel = GameObject.Find ("/Canvas/Panel");				
		lockImage = GameObject.Find("/Canvas/Panel/Current Level/Lock");			

		scoreArray = new int[16];
		scoreArray[0] = Variables.level01Score;
		scoreArray[1] = Variables.level02Score;
		scoreArray[2] = Variables.level03Score;
		scoreArray[3] = Variables.level04Score;
		scoreArray[4] = Variables.level05Score;
		scoreArray[5] = Variables.level06Score;
		scoreArray[6] = Variables.level07Score;
		scoreArray[7] = Variables.level08Score;	
		scoreArray[8] = Variables.level09Score;
		scoreArray[9] = Variables.level10Score;
		scoreArray[10] = Variables.level11Score;
		scoreArray[11] = Variables.level12Score;
		scoreArray[12] = Variables.level13Score;
		scoreArray[13] = Variables.level14Score;
		scoreArray[14] = Variables.level15Score;
		scoreArray[15] = Variables.level16Score;

		// HandleScore reads scoreArray, so this call must come after the array is filled.
		HandleScore ();
		GameObject.Find ("/Canvas/Panel/Previous Level").SetActive (false);

	}

	void Update() {
		timerForSelection += Time.deltaTime;
		timerForSelectionChange += Time.deltaTime;
		
		// Touch recognition
		if (Input.GetMouseButtonDown (0)) {
			firstTouch = Input.mousePosition;
		}
		else if (Input.GetMouseButtonUp (0)) {
			upTouch = Input.mousePosition;
		}
		
		// A drag is handled once both its press and release are recorded and the panel is active.
		// Both positions are then zeroed so later frames do not read the same drag again.
		if (firstTouch != zeroTouch && upTouch != zeroTouch && panel.active) {
			float valueX = upTouch.x - firstTouch.x;
				
			// Right swipe
			if (valueX > 0) {
				// The drag width picks the step count in thirds of the screen, using integer
				// division. With Screen.width 900 a third is 300, so a 150 px right drag gives -1,
				// 450 px gives -2 and 700 px gives -4. A drag of 20 px or less leaves
				// numberSelection unchanged.
				if (valueX > 20 && valueX <= Screen.width / 3) {
					numberSelection = -1;
					}
				else if (valueX > Screen.width / 3 && valueX <= Screen.width / 3 * 2) {
					numberSelection = -2;
					}
				else if (valueX > Screen.width / 3 * 2) {
					numberSelection = -4;
				}	
			}
			// Left swipe
			else if (valueX < 0) {			
				// Flips the sign so a left drag uses the same positive thresholds, giving forward
				// steps of 1, 2 or 4.
				valueX *= -1;
				if (valueX > 20 && valueX <= Screen.width / 3) {
					numberSelection = 1;
				}
				else if (valueX > Screen.width / 3 && valueX <= Screen.width / 3 * 2) {
					numberSelection = 2;
				}
				else if (valueX > Screen.width / 3 * 2) {
					numberSelection = 4;
				}	
			}
				
			firstTouch = new Vector3 (0, 0, 0);
			upTouch = new Vector3 (0, 0, 0);
		}
		
		// A single step is taken at once and cleared in the same frame.
		if (numberSelection == 1) {
			soundState.Touch1Sound();
			NextLevel();
			numberSelection = 0;
			timerForSelection = 0.0f;
		}
		else if (numberSelection == -1) {
			soundState.Touch1Sound();
			PreviousLevel();
			numberSelection = 0;
			timerForSelection = 0.0f;
		}
		
		// A multi-step run takes its first step at once, then one more each time over 0.15 s has
		// passed, until counter equals the requested size. A size of 4 gives steps at about 0,
		// 0.15, 0.3 and 0.45 s. The first step zeroes the timer, so the second check cannot also
		// fire in that frame.
		if (numberSelection > 1) {
			
			if (counter == 0) {
				soundState.Touch1Sound();
				NextLevel();
				counter++;
				timerForSelectionChange = 0.0f;
			}
			
			if (timerForSelectionChange > 0.15f && counter > 0) {
				soundState.Touch1Sound();
				NextLevel();
				counter++;
				timerForSelectionChange = 0.0f;
			}
			
			// Ends the run and clears counter so the next run starts with an immediate step. Steps
			// that hit the last level do not move it but still count.
			if (counter == Mathf.Abs(numberSelection)) {
				numberSelection = 0;
				timerForSelection = 0.0f;
				counter = 0;						
			}
			
		}
		else if (numberSelection < -1) {					
			
			// Mirror of the forward run, stepping back with PreviousLevel.
			if (counter == 0) {
				soundState.Touch1Sound();
				PreviousLevel();
				counter++;
				timerForSelectionChange = 0.0f;
			}

			if (timerForSelectionChange > 0.15f && counter > 0) {
				soundState.Touch1Sound();
				PreviousLevel();
				counter++;
				timerForSelectionChange = 0.0f;
			}
			
			if (counter == Mathf.Abs(numberSelection)) {
				numberSelection = 0;
				timerForSelection = 0.0f;
				counter = 0;
			}		

		}
	}

	public void PlayBoingAnimation(){
		level.GetComponent<Animation> ().Play ("LevelSelection");
	}	

	/// <summary>
	/// Only while above level 1: steps back one level, plays the LevelSelection animation, shows
	/// the new label and preview, decrements Variables.currentLevel with it and redraws the stars
	/// and lock. At level 1 the level does not move.
	/// </summary>
	public void PreviousLevel() {
		if (currentLevel - 1 > 1)
						GameObject.Find ("/Canvas/Panel/Next Level").SetActive (true);
				else
						GameObject.Find ("/Canvas/Panel/Previous Level").SetActive (false);
		if (currentLevel > 1) {
		 	currentLevel--;
			level.GetComponent<Animation> ().Play ("LevelSelection");
			level.GetComponentInChildren<Text>().text = "Level " + currentLevel;
			Sprite levelSprite = Resources.Load<Sprite>(levelPreview[currentLevel - 1]);
			level.GetComponent<Image>().sprite = levelSprite;
			Variables.currentLevel--;
			HandleScore ();
		}	
	}

	/// <summary>
	/// Forward counterpart of PreviousLevel, bounded by numberOfLevels, which is the length of
	/// levelPreview.
	/// </summary>
	public void NextLevel() {
		if (currentLevel + 1 < numberOfLevels)
						GameObject.Find ("/Canvas/Panel/Previous Level").SetActive (true);
				else
						GameObject.Find ("/Canvas/Panel/Next Level").SetActive (false);
		if (currentLevel < numberOfLevels) {
			currentLevel++;
			level.GetComponent<Animation> ().Play ("LevelSelection");
			level.GetComponentInChildren<Text>().text = "Level " + currentLevel;
			Sprite levelSprite = Resources.Load<Sprite>(levelPreview[currentLevel - 1]);
			level.GetComponent<Image>().sprite = levelSprite;
			Variables.currentLevel++;
			HandleScore ();
		}
	}	

	/// <summary>
	/// Passes the current level's score and maximum from Variables to SetScore, then sets the
	/// preview tint and lock from scoreArray. A level outside 1 to 16 gets no SetScore call. A
	/// negative stored score matches neither lock branch, so the image and lock stay as they were.
	/// </summary>
	void HandleScore(){
		if(currentLevel == 1) {
			SetScore(Variables.level01Score, Variables.level01MaxScore);
		}
		else if(currentLevel == 2) {
			SetScore(Variables.level02Score, Variables.level02MaxScore);
		}
		else if(currentLevel == 3) {
			SetScore(Variables.level03Score, Variables.level03MaxScore);
		}
		else if(currentLevel == 4) {
			SetScore(Variables.level04Score, Variables.level04MaxScore);
		}
		else if(currentLevel == 5) {
			SetScore(Variables.level05Score, Variables.level05MaxScore);
		}
		else if(currentLevel == 6) {
			SetScore(Variables.level06Score, Variables.level06MaxScore);
		}
		else if(currentLevel == 7) {
			SetScore(Variables.level07Score, Variables.level07MaxScore);
		}
		else if(currentLevel == 8) {
			SetScore(Variables.level08Score, Variables.level08MaxScore);
		}
		else if(currentLevel == 9) {
			SetScore(Variables.level09Score, Variables.level09MaxScore);
		}
		else if(currentLevel == 10) {
			SetScore(Variables.level10Score, Variables.level10MaxScore);
		}
		else if(currentLevel == 11) {
			SetScore(Variables.level11Score, Variables.level11MaxScore);
		}
		else if(currentLevel == 12) {
			SetScore(Variables.level12Score, Variables.level12MaxScore);
		}
		else if(currentLevel == 13) {
			SetScore(Variables.level13Score, Variables.level13MaxScore);
		}
		else if(currentLevel == 14) {
			SetScore(Variables.level14Score, Variables.level14MaxScore);
		}
		else if(currentLevel == 15) {
			SetScore(Variables.level15Score, Variables.level15MaxScore);
		}
		else if(currentLevel == 16) {
			SetScore(Variables.level16Score, Variables.level16MaxScore);
		}

		// A level with no score is open only if it is level 1 or the level before it has a score.
		if (scoreArray [currentLevel - 1] == 0) {
						// At level 3 with scoreArray {120, 0, 0, ...}, level 2 has no score, so
						// level 3 is grayed and its lock shown. Level 2 is open, because level 1
						// is scored.
						if(currentLevel == 1 || scoreArray[currentLevel - 2] != 0) {
							Sprite levelSprite = Resources.Load<Sprite>(levelPreview[currentLevel - 1]);
							level.GetComponent<Image>().sprite = levelSprite;
							level.GetComponent<Image>().color = new Color(1,1,1,1);
							lockImage.SetActive(false);
						}
						else {
							Sprite levelSprite = Resources.Load<Sprite>(levelPreview[currentLevel - 1]);
							level.GetComponent<Image>().sprite = levelSprite;
							level.GetComponent<Image>().color = Color.gray;
							lockImage.SetActive(true);
						}
				} 
		else if (scoreArray [currentLevel - 1] > 0) {
						Sprite levelSprite = Resources.Load<Sprite>(levelPreview[currentLevel - 1]);
						level.GetComponent<Image>().sprite = levelSprite;
						level.GetComponent<Image>().color = new Color(1,1,1,1);
						lockImage.SetActive(false);
				}
		
	}	

	/// <summary>
	/// Turns score over maxScore into a percentage to pick star sprites: 90 or more lights all
	/// three stars, 75 or more lights Bronze and Silver, and 50 or more lights Bronze only. For
	/// example, 15 of 20 is 75, two stars, and 9 of 20 is 45, none. A score of 0 or below grays
	/// every star and hides FinalScore, which otherwise shows "score/maxScore".
	/// </summary>
	void SetScore(int score, int maxScore){
		Sprite bwStar = Resources.Load<Sprite>("starBW");
		Sprite star = Resources.Load<Sprite>("star");

		float percentScore = score * 100f / maxScore;

		if (score > 0) {
			if(percentScore >= 90) {
				GameObject.Find("/Canvas/Panel/Current Level/Score/Bronze").GetComponent<Image> ().sprite = star;
				GameObject.Find("/Canvas/Panel/Current Level/Score/Silver").GetComponent<Image> ().sprite = star;
				GameObject.Find("/Canvas/Panel/Current Level/Score/Gold").GetComponent<Image> ().sprite = star;
				GameObject.Find("/Canvas/Panel/Current Level/Score/FinalScore").GetComponent<Text> ().text = score + "/" + maxScore;
				GameObject.Find("/Canvas/Panel/Current Level/Score/FinalScore").SetActive(true);
			}
			else if(percentScore >= 75) {
				GameObject.Find("/Canvas/Panel/Current Level/Score/Bronze").GetComponent<Image> ().sprite = star;
				GameObject.Find("/Canvas/Panel/Current Level/Score/Silver").GetComponent<Image> ().sprite = star;
				GameObject.Find("/Canvas/Panel/Current Level/Score/Gold").GetComponent<Image> ().sprite = bwStar;
				GameObject.Find("/Canvas/Panel/Current Level/Score/FinalScore").GetComponent<Text> ().text = score + "/" + maxScore;
				GameObject.Find("/Canvas/Panel/Current Level/Score/FinalScore").SetActive(true);
			}
			else {
				// Under 50 percent shows no stars, with the score.
				GameObject.Find("/Canvas/Panel/Current Level/Score/Bronze").GetComponent<Image> ().sprite = percentScore >= 50 ? star : bwStar;
				GameObject.Find("/Canvas/Panel/Current Level/Score/Silver").GetComponent<Image> ().sprite = bwStar;
				GameObject.Find("/Canvas/Panel/Current Level/Score/Gold").GetComponent<Image> ().sprite = bwStar;
				GameObject.Find("/Canvas/Panel/Current Level/Score/FinalScore").GetComponent<Text> ().text = score + "/" + maxScore;
				GameObject.Find("/Canvas/Panel/Current Level/Score/FinalScore").SetActive(true);
			}
		}
		else {
			GameObject.Find("/Canvas/Panel/Current Level/Score/Bronze").GetComponent<Image> ().sprite = bwStar;
			GameObject.Find("/Canvas/Panel/Current Level/Score/Silver").GetComponent<Image> ().sprite = bwStar;
			GameObject.Find("/Canvas/Panel/Current Level/Score/Gold").GetComponent<Image> ().sprite = bwStar;
			GameObject.Find("/Canvas/Panel/Current Level/Score/FinalScore").SetActive(false);
		}
	}
	
	/// <summary>
	/// Loads the level's scene only under HandleScore's lock rule; a locked level does nothing.
	/// Levels below 10 are padded to two digits, so level 7 loads "Level07" and level 12 loads
	/// "Level12".
	/// </summary>
	public void PlaySelected() {

		if (scoreArray [currentLevel - 1] == 0) {
						if (currentLevel == 1 || scoreArray [currentLevel - 2] != 0) {
								if (currentLevel < 10)
										Application.LoadLevel ("Level0" + currentLevel);
								else
										Application.LoadLevel ("Level" + currentLevel);
						}
				} 
		else if (scoreArray [currentLevel - 1] > 0) {
			if (currentLevel < 10)
									Application.LoadLevel ("Level0" + currentLevel);
							else
									Application.LoadLevel ("Level" + currentLevel);
				}

	}	

	/// <summary>
	/// Zeroes the scores, then shows the current level without stars and with its lock.
	/// </summary>
	public void ResetGameScore(){
		Variables.ResetData ();
		// A fresh zeroed array leaves level 1 open and every later level locked for HandleScore
		// and PlaySelected. HandleScore runs after both resets, so it draws from the new state.
		scoreArray = new int[16];
		HandleScore ();
		SavedVariables.SaveVariables ();

	}

}
