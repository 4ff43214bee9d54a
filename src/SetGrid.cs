/*
 * Tiles this object's material texture X times across and Y times down.
 */
using UnityEngine;

public class SetGrid : MonoBehaviour {

	public int X = 1;
	public int Y = 1;

    void Start () {
		gameObject.GetComponent<Renderer>().material.mainTextureScale = new Vector2(X, Y);
	}


}
