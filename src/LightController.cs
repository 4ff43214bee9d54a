/*
 * Drives a light that the player toggles by clicking and that goes out on its own. A timer, paused
 * during the tutorial, counts up from the last click that opened the light. Clicks are ignored
 * during the tutorial and the score screen. isOpen is shared with MouseCommands, which calls
 * OpenLight and CloseLight directly.
 */
using UnityEngine;

public class LightController : MonoBehaviour {
	public GameObject light;
	public GameObject point_light;
	
	public int daynight;
	public RoadState roadState;
	public bool isOpen;
	
	private float timerOn;
	public int timeToOff;
	
	void Start () {
		timerOn = 0;
		if (daynight == 2) {
						light.SetActive (true);
						point_light.SetActive (true);
		}
		else {
						light.SetActive (false);
						point_light.SetActive (false);
		}
		// isOpen starts false even when daynight 2 turns the point light on, so the first click
		// takes the open branch.
		isOpen = false;
	}

	void Update () {

		if(!roadState.inTutorial)
			timerOn = timerOn + Time.deltaTime;

		// With timeToOff 5, the point light is off from 5 to 5.5 s and on from 5.5 to 6.5 s. After
		// that it stays off with particle size 2, because CloseLight repeats every frame until a
		// click resets the timer.
		if (timerOn > timeToOff && timerOn < timeToOff + 0.5f) 
		{
			CloseLight();
		}

		if (timerOn > timeToOff + 0.5f && timerOn < timeToOff + 1) 
		{
			OpenLight();
		}

		if (timerOn > timeToOff + 1 && timerOn < timeToOff + 1.5f) 
		{
			OpenLight();
		}

		if (timerOn > timeToOff + 1.5f) 
		{ 
			light.GetComponent<ParticleSystem>().startSize = 2;
			CloseLight();
		}
	}	
	
	void OnMouseOver(){
		if (Input.GetMouseButtonDown(0) && !roadState.inTutorial && !roadState.inScore) {
			if(!isOpen){
				OpenLight ();
				timerOn = 0;
				light.GetComponent<ParticleSystem>().startSize = 0;
			}
			else if (isOpen) {
				CloseLight ();
				light.GetComponent<ParticleSystem>().startSize = 2;
			}
		}
	}
		
	public void  OpenLight(){
		point_light.SetActive (true);
		isOpen = true;
	}
	
	public void CloseLight(){
		point_light.SetActive (false);
		isOpen = false;
	}
}
