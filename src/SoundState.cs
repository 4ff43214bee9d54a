using UnityEngine;

/// <summary>
/// The game's sounds, on "/Scripts/SoundState": each plays its own clip on this object's
/// AudioSource.
/// </summary>
public class SoundState : MonoBehaviour {
	public AudioClip touch1;
	public AudioClip score1;
	public AudioClip crash1;
	public AudioClip crash2;
	public AudioClip crash3;
	public AudioClip crash4;

	public void Touch1Sound () { Play (touch1); }
	public void Score1Sound () { Play (score1); }
	public void Crash1Sound () { Play (crash1); }
	public void Crash2Sound () { Play (crash2); }
	public void Crash3Sound () { Play (crash3); }
	public void Crash4Sound () { Play (crash4); }

	void Play (AudioClip clip) {
		GetComponent<AudioSource> ().PlayOneShot (clip);
	}
}
