using UnityEngine;

/// <summary>
/// Game-wide values: the level being played, and each level's saved score with the maximum it was
/// scored against.
/// </summary>
public static class Variables {
	public static int currentLevel;

	public static int level01Score;
	public static int level02Score;
	public static int level03Score;
	public static int level04Score;
	public static int level05Score;
	public static int level06Score;
	public static int level07Score;
	public static int level08Score;
	public static int level09Score;
	public static int level10Score;
	public static int level11Score;
	public static int level12Score;
	public static int level13Score;
	public static int level14Score;
	public static int level15Score;
	public static int level16Score;

	public static int level01MaxScore;
	public static int level02MaxScore;
	public static int level03MaxScore;
	public static int level04MaxScore;
	public static int level05MaxScore;
	public static int level06MaxScore;
	public static int level07MaxScore;
	public static int level08MaxScore;
	public static int level09MaxScore;
	public static int level10MaxScore;
	public static int level11MaxScore;
	public static int level12MaxScore;
	public static int level13MaxScore;
	public static int level14MaxScore;
	public static int level15MaxScore;
	public static int level16MaxScore;

	/// <summary>
	/// Zeroes every level's score.
	/// </summary>
	public static void ResetData() {
		level01Score = 0;
		level02Score = 0;
		level03Score = 0;
		level04Score = 0;
		level05Score = 0;
		level06Score = 0;
		level07Score = 0;
		level08Score = 0;
		level09Score = 0;
		level10Score = 0;
		level11Score = 0;
		level12Score = 0;
		level13Score = 0;
		level14Score = 0;
		level15Score = 0;
		level16Score = 0;
	}
}
