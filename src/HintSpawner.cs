/*
 * Keeps this object's child hints as inactive templates and spawns active copies of all of them:
 * once, one second after the tutorial ends, and again on each ShowHint call outside a five-second
 * cooldown.
 */
using UnityEngine;
using System.Collections.Generic;

public class HintSpawner : MonoBehaviour {

	private List<GameObject> hintList;
	private int hintCounter;
	private float timer;
	private float firstSpawnTimer;

	public RoadState state;

	// Use this for initialization
	void Start () {
		hintList = new List<GameObject>();

		foreach(Transform child in gameObject.transform){
			child.gameObject.SetActive(false);
			hintList.Add(child.gameObject);
		}
			
		timer = 0.0f;
		// A nonzero timer means it is counting, so starting from the frame delta arms the one-time
		// first spawn without a separate flag.
		firstSpawnTimer = Time.deltaTime;
	}
	
	// Update is called once per frame
	void Update () {
		if(firstSpawnTimer != 0.0f){
			if(!state.inTutorial){
				firstSpawnTimer += Time.deltaTime;
				if (firstSpawnTimer > 1.0f) {
					for (int i = 0; i < hintList.Count; i++) {
						GameObject clone = hintList [i];
						clone = (GameObject)Instantiate (clone, clone.transform.position, clone.transform.rotation);
						clone.SetActive (true);
					}
					// Zero disarms this timer, so the first spawn happens only once.
					firstSpawnTimer = 0.0f;
				}
			}
		}


		if(timer != 0.0f){
			timer += Time.deltaTime;
			if (timer > 5.0f) {
				timer = 0.0f;
			}
		}
	}

	public void ShowHint(){
		// Calls within five seconds of a spawn are ignored, because Update returns the timer to
		// zero only after that.
		if (timer == 0.0f) {
			for (int i = 0; i < hintList.Count; i++) {
				GameObject clone = hintList [i];
				clone = (GameObject)Instantiate (clone, clone.transform.position, clone.transform.rotation);
				clone.SetActive (true);
			}
			timer = Time.deltaTime;
		}
	}
}
