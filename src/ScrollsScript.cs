/*
 * On player contact, reveals the next third-room word and removes this scroll.
 */
using UnityEngine;

public class ScrollsScript : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Stanza3.Current.AddNewText();
            Destroy(this.gameObject);
        }
    }
}
