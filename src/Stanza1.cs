/*
 * Runs the first room's boss encounter. Entering the trigger shows the boss health bar and starts
 * dialog 0. IsEndedDialog then receives the index of each finished dialog: indexes 0 to 3 keep a
 * taunt loop going, and the boss AI starts after dialog 0. Any other index ends the room, which
 * enables the second room and opens the door. StartEndDialog shows dialog 4, whose index falls
 * outside 0 to 3 and so leads to that ending.
 */
using UnityEngine;
using System.Collections;

public class Stanza1 : MonoBehaviour {

    public static Stanza1 Current;
    public GameObject Stanza2;
    public GameObject Door;
    public BossStats bossStats;

    DialogBox dialogBox;
    int dialogToStart = 0;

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
            GUIManager.Current.EnemyHealthBarComponent.ShowEnemyHealthBar();
            dialogBox.SetNewDialog(0);
            this.collider.enabled = false;
        }
    }

    public void IsEndedDialog(int index)
    {
        if(this.enabled)
        {
            // Only the loop dialogs 0 to 3 reach this branch.
            if (index >= 0 && index < 4)
            {
                if (index == 0)
                {
                    bossStats.enemyAI.Play();
                }
                dialogToStart++;
                // The counter moves on its own, not from index, giving 1, 2, 3, then 1 again, so
                // dialog 0 never repeats.
                if (dialogToStart > 3)
                {
                    dialogToStart = 1;
                }
                StartCoroutine(StartDialog());
            }
            else
            {
                // Cancels any pending taunt so the loop cannot restart after the room has ended.
                StopAllCoroutines();
                Stanza2.SetActive(true);
                Door.GetComponent<Animator>().SetTrigger("Open");
                this.enabled = false;
            }
        }
    }

    IEnumerator StartDialog()
    {
        yield return new WaitForSeconds(5f);
        dialogBox.SetNewDialog(dialogToStart);
    }

    /// <summary>
    /// Stops any queued taunt first, so it cannot replace dialog 4 five seconds later.
    /// </summary>
    public void StartEndDialog()
    {
        StopAllCoroutines();
        DialogBox.Current.SetNewDialog(4);
    }


}
