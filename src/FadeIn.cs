/*
 * Drives a full-screen Image fade through a public state number. State 0 fades from black to clear
 * over the first 0.9 seconds after the level loads, then hides the object and moves to 1. State 2
 * fades back toward black until fadeOutTime reaches fadeOutTimeMax, then moves to 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeIn : MonoBehaviour {

	Image fadePanel;
	float fadeInTime = 0.9f;
	Color currentColor = Color.black;

	public int state;
	public float fadeOutTime;
    public float fadeOutTimeMax;
	
	// Use this for initialization
	void Start () 
    {
	
        fadePanel = GetComponent<Image>();
	
	}
	
	// Update is called once per frame
	void Update () {

		if (state == 0) {
			if (Time.timeSinceLevelLoad < fadeInTime) {              
				float alphaChange = Time.deltaTime/fadeInTime;    
				currentColor.a -= alphaChange;    				  
				fadePanel.color = currentColor;
			
			}else{
				gameObject.SetActive(false);
				state = 1;
			}
		}

        if (state == 2)
        {
            fadeOutTime += Time.deltaTime;
            if (fadeOutTime < fadeOutTimeMax)
            {
                // A fixed step per frame, not per second, so the panel reaches full alpha after 20
                // frames.
                float alphaChange = 0.05f;
                currentColor.a += alphaChange;
                fadePanel.color = currentColor;
            }
            else
            {
                state = 3;
            }
        }
	}

	public void activatePanel()
	{
		gameObject.SetActive (true);
	}
}
