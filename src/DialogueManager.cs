using UnityEngine;

/// <summary>
/// The scene's one dialogue manager: plays a dialogue clip on its AudioSource.
/// </summary>
public class DialogueManager : MonoBehaviour {
	public static DialogueManager Instance;

	void Awake () {
		Instance = this;
	}

	public void BeginDialogue (AudioClip clip) {
		GetComponent<AudioSource> ().PlayOneShot (clip);
	}
}
