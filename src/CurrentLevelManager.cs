/*
 * Sets the shared current level from the digits in the loaded scene's name.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class CurrentLevelManager : MonoBehaviour
{
	// Use this for initialization
	void Start () 
    {
        string name = Application.loadedLevelName;

        // For "Level3_2" this gives "", "3" and "2"; the last parsed number, 2, is kept.
        string[] substrings = Regex.Split(name, @"\D+");
        foreach (string value in substrings)
        {
            int number;
            if (int.TryParse(value, out number))
            {
                Variables.currentLevel = number;
            }
        }
	}
	

}
