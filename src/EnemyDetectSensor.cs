/*
 * A one-time trigger that gives the player to the parent EnemyIA as its target and then
 * deactivates itself.
 */
using UnityEngine;

public class EnemyDetectSensor : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			GetComponentInParent<EnemyIA> ().SetTarget (other.transform);
			this.gameObject.SetActive (false);
        }
    }
}
