using UnityEngine;

/**********
 * 
 * 	10/06/2016	It was moved to its own script
 * 			 	Implementation complete
 * 
 * 	14/06/2016	Implemented properly 'enabled'
 * 				Added method to stop hint after x seconds
 * 
 */

public class HintAI : MonoBehaviour {

	public WaypointPathfinder wpf;
	private WaypointNode[] map;

	private int currentPos;

	private CharacterController charControl;
	public float movingSpeed;
	private float turningSpeed = 6.0f;
	private float timer;

	// Use this for initialization
	void Start () {
		timer = 0.0f;
		charControl = gameObject.GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	void Update () {
		//Listening for waypoint map
		if(map == null){
			// This is polled every frame until wpf.Map is non-null. The nearest node is then
			// chosen once.
			map = wpf.Map;
			if (map != null) findInitialPoint ();
		}else{
			if (gameObject.GetComponent<CharacterController>().enabled) {
				// The target is flattened to this object's height so the turn stays horizontal.
				Vector3 nextPoint = new Vector3 (map [currentPos].position.x, gameObject.transform.position.y, map [currentPos].position.z);
				Quaternion targetRotation = Quaternion.LookRotation (nextPoint - transform.position);

				transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, turningSpeed * Time.deltaTime);

				Vector3 direction = (map [currentPos].position - transform.position).normalized;
				charControl.SimpleMove (direction * movingSpeed);

				// Within 1 unit of a node, the hint moves on to its first neighbor, found in map
				// by ID. At a node with no neighbors the hint stays.
				if (Vector3.Distance (transform.position, map [currentPos].position) < 1.0f) {
					WaypointNode[] neighbors = map [currentPos].neighbors.ToArray ();
					for (int i = 0; i < map.Length; i++) {
						if (neighbors.Length > 0 && map [i].ID == neighbors [0].ID) {
							currentPos = i;
						}
					}
				}

			}
		}

		// A non-zero timer means the objective was reached. The hint is destroyed about 5 seconds
		// later.
		if(timer != 0.0f){
			timer += Time.deltaTime;
			if (timer > 5.0f) {
				Destroy(gameObject);
			}
		}

	}

	private void findInitialPoint(){
		// The distance starts at int.MaxValue so the first node always wins. An empty map leaves
		// currentPos at 0.
		float initDist = int.MaxValue;
		Vector3 currentPosition = transform.position;
		for(int i = 0; i < map.Length; i++){
			Vector3 nodePosition = map[i].position;
			if(Vector3.Distance(nodePosition, currentPosition) < initDist){
				initDist = Vector3.Distance(nodePosition, currentPosition);
				currentPos = i;
			}
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag.CompareTo("Objective") == 0){
			timer = Time.deltaTime;
			movingSpeed = 0;
			gameObject.GetComponent<CharacterController>().enabled = false;
		}
	}

}
