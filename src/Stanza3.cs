/*
 * Runs the third room's word puzzle. Each scroll pickup adds the next of seven shuffled words to
 * the room text. After the seventh word, a hint dialog (7) is queued and repeats each time it
 * ends. Update then compares the time of that seventh pickup with the current clock. It opens the
 * door only when that pickup time lies in the future, which means the system clock has been set
 * back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stanza3 : MonoBehaviour {

    public static Stanza3 Current;
    public Animator Door;
    public Text ThirdRoomText;
    string[] texts = { "You", "have", "to", "go", "back", "in", "time" };
    private System.DateTime starting, now;
    int result;

    DialogBox dialogBox;
    int textIndex;
    int dialogToStart = 7;
    void Awake()
    {
        Current = this;
        // The words are shuffled once in Awake, so their order stays fixed for the session.
        texts = ShuffleStrings(texts);
    }

    void Start()
    {
        dialogBox = DialogBox.Current;
    }

    void Update()
    {
        if (textIndex > 6)
        {
            now = System.DateTime.Now;
            result = System.DateTime.Compare(starting, now);
            // result is positive only when starting is later than now, meaning the clock now reads
            // earlier than at the seventh pickup.
            if (result > 0)
            {
                OpenDoor();
            }
        }
    }

    public void IsEndedDialog(int index)
    {
        if (this.enabled && index == 7)
        {
            StartCoroutine(StartDialog());
        }
    }

    IEnumerator StartDialog()
    {
        yield return new WaitForSeconds(5f);
        dialogBox.SetNewDialog(dialogToStart);
    }

    public void AddNewText()
    {
        // Each word is wrapped in single quotes and followed by a space, for example 'time' 'You'
        // .
        ThirdRoomText.text += "'" + texts[textIndex++] + "' ";
        if(textIndex > 6)
        {
            starting = System.DateTime.Now;
            StartCoroutine(StartDialog());
        }
    }

    void OpenDoor()
    {
        this.enabled = false;
        Door.SetTrigger("Open");
    }

   /// <summary>
   /// Fisher–Yates shuffle on a copy. For n from 6 down to 1, arr[n] is swapped with a random index
   /// in 0..n. Random.Range with ints excludes its upper bound, hence the n + 1.
   /// </summary>
   static string[] ShuffleStrings(string[] strings)
    {
        string[] arr = (string[])strings.Clone();
        int n = arr.Length;
        while (n > 1)
        {
            n--;
            int k = Random.Range(0, n + 1);
            string value = arr[k];
            arr[k] = arr[n];
            arr[n] = value;
        }
        return arr;
    }
}
