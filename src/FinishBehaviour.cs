using UnityEngine;

public class FinishBehaviour : MonoBehaviour {

	public GameObject levelState;

	RoadState roadState;
    float scoreTimer;
    float scoreTimerMax = 1.0f;
    NPCAI car;
    SoundState soundState;

	// Use this for initialization
	void Start () {
		roadState = levelState.GetComponent<RoadState>();
        // -1 means no score label is showing.
        scoreTimer = -1;
        // Needs a root object named Scripts with a child SoundState.
        soundState = GameObject.Find("/Scripts/SoundState").GetComponent<SoundState>();
	}

	void OnTriggerEnter(Collider other)
	{
		// A Player car is a box car (NPCAIbox), or an NPCAI car, which shows its score label.
		if(other.gameObject.tag.CompareTo("Player") == 0){
            NPCAIbox boxCar = other.gameObject.GetComponent<NPCAIbox>();
            if (boxCar) {
                boxCar.ReachFinalGoal();
            } else {
                // A label still showing is hidden. A non-zero start keeps the timer above -1, so
                // Update counts it for one second.
                if (scoreTimer > -1) car.scoreLabel.SetActive(false);
                scoreTimer = Time.deltaTime;
                car = other.gameObject.GetComponent<NPCAI>();
                car.scoreLabel.GetComponent<Renderer>().material = car.materials[0];
                car.scoreLabel.SetActive(true);
                car.ReachFinalGoal();
            }
			// Every finishing car adds 10 points.
			roadState.currentScore += 10;

            soundState.Score1Sound();
		}

        
    }

	// Update is called once per frame
	void Update () {

       
        if (scoreTimer > -1)
        {
            scoreTimer += Time.deltaTime;
            if (scoreTimer > scoreTimerMax)
            {
                scoreTimer = -1;
                car.scoreLabel.SetActive(false);
            }
        }
	}
}
