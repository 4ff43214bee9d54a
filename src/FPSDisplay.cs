/*
 * Shows a smoothed frame time and frame rate at the top of the screen, coloured by speed. Update
 * blends each frame's duration into deltaTime with weight 0.1, and OnGUI turns that average into
 * milliseconds and fps.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour
{
	float deltaTime = 0.0f;
	
	void Update()
	{
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}
	
	void OnGUI()
	{

		int w = Screen.width, h = Screen.height;
		
		GUIStyle style = new GUIStyle();
		
		Rect rect = new Rect(0, 0, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperCenter;
		style.fontSize = h * 2 / 35;
		style.normal.textColor = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;


		// Bands: 60 fps and up is white, 28 up to 60 green, 20 up to 28 orange, below 20 red.
		if (fps >= 60) style.normal.textColor = Color.white;
		else if (fps >= 28) style.normal.textColor = Color.green;
		else if (fps >= 20) style.normal.textColor = new Color (1.0f, 0.5f, 0.0f, 1.0f);
		else style.normal.textColor = Color.red;

		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		GUI.Label(rect, text, style);
	}
}
