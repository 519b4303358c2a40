/*
 * Starts the scene's dialogue the first time any 2D collider enters this trigger; the flag stops
 * later entries from starting it again.
 */
using UnityEngine;

public class EventTrigger : MonoBehaviour
{
    private DialogueManager dialogueManager;
    private bool triggered;

    // Start is called before the first frame update
    void Start()
    {
        dialogueManager = FindObjectOfType<DialogueManager>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!triggered)
        {
            dialogueManager.StartDialogue();
            triggered = true;
        }

    }
}
