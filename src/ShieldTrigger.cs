/*
 * Shows a shield object while anything on layer 8 or 10 stays inside the trigger, and hides it
 * Duration seconds after the last contact.
 */
using UnityEngine;
using System.Collections;

public class ShieldTrigger : MonoBehaviour {

    public GameObject shieldGObj;

    public float Duration;

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == 8 || other.gameObject.layer == 10)
        {
            // OnTriggerStay runs on every physics step, so the countdown keeps restarting and only
            // the timer from the latest contact can hide the shield.
            this.StopAllCoroutines();
            shieldGObj.SetActive(true);
            StartCoroutine(this.DeactivateShield());
        }

    }

    IEnumerator DeactivateShield()
    {
        yield return new WaitForSeconds(Duration);
        shieldGObj.SetActive(false);
    }

}
