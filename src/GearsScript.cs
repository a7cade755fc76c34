/*
 * When a "Gear"-tagged object enters this trigger, it is consumed, the placed gear is shown, the
 * bridge rises, the third room appears and the second room's door opens.
 */
using UnityEngine;

public class GearsScript : MonoBehaviour {

    public GameObject Stanza3;
    public GameObject GearAdded;
    public Animator BridgeAnimator;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Gear")
        {
            other.GetComponent<GrabObject>().DestoryItem();
            GearAdded.SetActive(true);
            // Turning off the collider and then the script makes this a one-time event.
            this.collider.enabled = false;
            BridgeAnimator.SetTrigger("Rise");
            Stanza3.SetActive(true);
            Stanza2.Current.OpenDoor();
            this.enabled = false;
        }
    }
}
