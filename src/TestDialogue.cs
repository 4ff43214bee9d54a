/*
 * Starts dialogue with the assigned clip on a Space key press, or on a left click while the
 * pointer is over this object's collider.
 */
using UnityEngine;

public class TestDialogue : MonoBehaviour {

    public AudioClip dialogueClip;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            DialogueManager.Instance.BeginDialogue(dialogueClip);
        }
    }

    void OnMouseOver()
    {
        if (Input.GetMouseButtonDown(0))
        {
            DialogueManager.Instance.BeginDialogue(dialogueClip);
        }
    }
}
