/*
 * Reads a mouse drag that starts on an untagged collider and turns it into a steering choice. A
 * sideways drag shows the right or left block, an upward drag hides both, and the direction arrow
 * animates from the previous choice to the new one. Right, left and upward drags each open the
 * road light's LightController if it is closed. A short or exactly diagonal drag toggles that
 * light instead. Releases are not acted on while RoadState reports the tutorial.
 */
using UnityEngine;

public class MouseCommands : MonoBehaviour {

	/// <summary>
	/// currentPos holds the press position until the release is handled; (-1, -1, -1) marks that no
	/// press is pending.
	/// </summary>
	Vector3 previousPos;
	Vector3 currentPos;
	public GameObject rightBlock;
	public GameObject leftBlock;
	
	public GameObject roadLight;
	private LightController rlc;
	
	public GameObject directionArrow;
	private Animation anim;
	
	enum Direction {Left, Right, Forward, Stop};

	/// <summary>
	/// previousMove is the choice in force when the drag began, so the arrow animation can run from
	/// it to currentMove.
	/// </summary>
	private Direction previousMove;
	private Direction currentMove;
	public RoadState roadState;

	void Start () {
		leftBlock.SetActive (false);
		rightBlock.SetActive (false);
		previousPos = new Vector3 (-1, -1, -1);
		currentPos = new Vector3 (-1, -1, -1);
		rlc = roadLight.GetComponentInChildren <LightController>();
		
		anim = directionArrow.GetComponent <Animation>();
		
		// Plays the center-to-right clip backwards from its end at speed -50, so the arrow reaches
		// that clip's first frame almost at once.
		currentMove = Direction.Forward;
		anim["DirectionCenterToRight"].speed = -50;
		anim["DirectionCenterToRight"].time = anim["DirectionCenterToRight"].length;
		anim.Play("DirectionCenterToRight");

	}
	
	// Update is called once per frame
	void Update () {
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit)) {
			// Only a fresh press on an untagged collider starts a drag.
			if(hit.collider.gameObject.tag == "Untagged" && Input.GetMouseButtonDown(0)) {
				currentPos = Input.mousePosition;
				previousMove = currentMove;
				
			}
		}
		
		// Input.anyKey also covers mouse buttons, so this runs once the button is up. The press
		// position then moves to previousPos, and currentPos takes the release position.
		if (!Input.anyKey && currentPos.x != -1 && !roadState.inTutorial) {
						previousPos = currentPos;
						currentPos = Input.mousePosition;
						
						float horizontal = Mathf.Abs (currentPos.x - previousPos.x);
						float vertical = Mathf.Abs (currentPos.y - previousPos.y);
						
						Vector3 delta = previousPos - currentPos;
						// This is a squared distance, so the limit of 50 is about 7.07 pixels of
						// real distance. A drag of (30, 10) has horizontal 30 over vertical 10 and
						// a squared distance of 1000, so it turns right.
						float distance = delta.sqrMagnitude;
						
						if (horizontal > vertical && distance > 50) {
								if (currentPos.x > previousPos.x) {
										leftBlock.SetActive (false);
										rightBlock.SetActive (true);
										currentMove = Direction.Right;
										if(previousMove == Direction.Forward) {
											anim["DirectionCenterToRight"].speed = 2;
											anim.Play("DirectionCenterToRight");
										}
										else if(previousMove == Direction.Left) {
											// A negative speed, with time set to the clip's
											// length, plays the right-to-left clip from end to
											// start for a left-to-right change.
											anim["DirectionRightToLeft"].speed = -4.5f;
											anim["DirectionRightToLeft"].time = anim["DirectionRightToLeft"].length;
											anim.Play("DirectionRightToLeft");
										}
										if (!rlc.isOpen)
												rlc.OpenLight();
										
								} else {
										leftBlock.SetActive (true);
										rightBlock.SetActive (false);
										currentMove = Direction.Left;
										if(previousMove == Direction.Forward) {
											anim["DirectionCenterToLeft"].speed = 2;
											anim.Play("DirectionCenterToLeft");
										}
										else if(previousMove == Direction.Right){
											anim["DirectionRightToLeft"].speed = 4.5f;
											anim.Play("DirectionRightToLeft");
										}
										if (!rlc.isOpen)
							rlc.OpenLight ();
								}
						} else if (horizontal < vertical && distance > 50) {
								// A downward drag matches no branch here, so it changes nothing
								// and leaves the light alone.
								if (currentPos.y > previousPos.y) {
										leftBlock.SetActive (false);
										rightBlock.SetActive (false);
										currentMove = Direction.Forward;
										if(previousMove == Direction.Left) {
											anim["DirectionCenterToLeft"].speed = -2;
											anim["DirectionCenterToLeft"].time = anim["DirectionCenterToLeft"].length;
											anim.Play("DirectionCenterToLeft");
										}
										else if(previousMove == Direction.Right) {
											anim["DirectionCenterToRight"].speed = -2;
											anim["DirectionCenterToRight"].time = anim["DirectionCenterToRight"].length;
											anim.Play("DirectionCenterToRight");
										}
										if (!rlc.isOpen)
												rlc.OpenLight ();
								}
						} else if (!rlc.isOpen) {
								// A short or exactly diagonal drag acts as a tap that flips the
								// light.
								rlc.OpenLight ();
						} else {
								rlc.CloseLight ();
						}
			// Clears the pending press so each release is handled only once.
			currentPos = new Vector3(-1,-1,-1);
				}
	}

}
