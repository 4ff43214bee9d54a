using UnityEngine;
using System.Linq;
using System.Reflection;

/// <summary>
/// Keeps every level's score and maximum from Variables in PlayerPrefs, under the field's name, so
/// progress survives a restart.
/// </summary>
public static class SavedVariables {

	static FieldInfo[] LevelFields() {
		return typeof(Variables).GetFields().Where(field => field.Name.StartsWith("level")).ToArray();
	}

	public static void Load () {
		foreach (FieldInfo field in LevelFields()) {
			field.SetValue(null, PlayerPrefs.GetInt(field.Name));
		}
	}

	public static void SaveVariables () {
		foreach (FieldInfo field in LevelFields()) {
			PlayerPrefs.SetInt(field.Name, (int)field.GetValue(null));
		}
		PlayerPrefs.Save();
	}
}
