using UnityEngine;

/// <summary>
/// State of a level, on its "LevelState" object: the score, the player cars still driving and those
/// crashed, and whether the level is in its tutorial or shows its score. When no active car is left
/// the level ends: its score is kept for Variables.currentLevel where it beats the saved one,
/// together with its maximum, and saved.
/// </summary>
public class RoadState : MonoBehaviour {
	public int currentScore;
	public int activeCars;
	public int crashedCars;
	public bool inTutorial;
	public bool inScore;

	int maxScore;

	void Start () {
		// Each car that finishes scores 10 (FinishBehaviour).
		maxScore = activeCars * 10;
	}

	void Update () {
		if (!inScore && activeCars <= 0) {
			inScore = true;
			SavedVariables.Load ();
			string level = "level" + Variables.currentLevel.ToString("00");
			System.Reflection.FieldInfo score = typeof(Variables).GetField(level + "Score");
			if (score != null && currentScore > (int)score.GetValue(null)) {
				score.SetValue(null, currentScore);
				typeof(Variables).GetField(level + "MaxScore").SetValue(null, maxScore);
				SavedVariables.SaveVariables ();
			}
		}
	}
}
