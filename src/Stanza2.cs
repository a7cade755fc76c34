/*
 * Runs the second room's waiting loop. Entering the trigger shows dialog 5, and each time dialog 5
 * or 6 ends, IsEndedDialog queues the other one five seconds later. OpenDoor is called when the
 * gear is placed: it opens the door and disables the script, after which IsEndedDialog ignores
 * further dialog ends.
 */
using UnityEngine;
using System.Collections;

public class Stanza2 : MonoBehaviour {

    public static Stanza2 Current;
    public Animator DoorAnimator;
    DialogBox dialogBox;
    int dialogToStart = 5;
    void Awake()
    {
        Current = this;
    }

    void Start()
    {
        dialogBox = DialogBox.Current;
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            dialogBox.SetNewDialog(dialogToStart);
            this.collider.enabled = false;
        }
    }

    public void IsEndedDialog(int index)
    {
        if (this.enabled && index >= 5 && index < 7)
        {
            dialogToStart++;
            // Alternates between the two dialogs: 5 becomes 6, and 6 becomes 7, which wraps back
            // to 5.
            if (dialogToStart > 6)
            {
                dialogToStart = 5;
            }
            StartCoroutine(StartDialog());
        }
    }

    public void OpenDoor()
    {
        DoorAnimator.SetTrigger("Open");
        this.enabled = false;
    }

    IEnumerator StartDialog()
    {
        yield return new WaitForSeconds(5f);
        dialogBox.SetNewDialog(dialogToStart);
    }

}
