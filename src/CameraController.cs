/*
 * Keeps one of six assigned cameras rendering at a time. Start enables camera1 and disables the
 * rest, and each public CameraN method enables camera N and disables the other five. The methods
 * change nothing but the enabled flags, so they can be called in any order, but every camera field
 * must be assigned.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public Camera camera1;
	public Camera camera2;
	public Camera camera3;
	public Camera camera4;
	public Camera camera5;
	public Camera camera6;
	// Use this for initialization
	void Start () {

		camera1.enabled = true;
		camera2.enabled = false;
		camera3.enabled = false;
		camera4.enabled = false;
		camera5.enabled = false;
		camera6.enabled = false;
	}
	
	/// <summary>
	/// Same settings as Start, so camera1 can be picked again after switching to another camera.
	/// </summary>
	public void Camera1(){
		camera1.enabled = true;
		camera2.enabled = false;
		camera3.enabled = false;
		camera4.enabled = false;
		camera5.enabled = false;
		camera6.enabled = false;
	}
	public void Camera2(){
		camera1.enabled = false;
		camera2.enabled = true;
		camera3.enabled = false;
		camera4.enabled = false;
		camera5.enabled = false;
		camera6.enabled = false;
	}
	
	public void Camera3(){
		camera1.enabled = false;
		camera2.enabled = false;
		camera3.enabled = true;
		camera4.enabled = false;
		camera5.enabled = false;
		camera6.enabled = false;
	}
	
	public void Camera4(){
		camera1.enabled = false;
		camera2.enabled = false;
		camera3.enabled = false;
		camera4.enabled = true;
		camera5.enabled = false;
		camera6.enabled = false;
	}
	
	public void Camera5(){
		camera1.enabled = false;
		camera2.enabled = false;
		camera3.enabled = false;
		camera4.enabled = false;
		camera5.enabled = true;
		camera6.enabled = false;
	}
	
	public void Camera6(){
		camera1.enabled = false;
		camera2.enabled = false;
		camera3.enabled = false;
		camera4.enabled = false;
		camera5.enabled = false;
		camera6.enabled = true;
	}
}
