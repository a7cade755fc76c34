/*
 * On first player contact, hands the player to the parent SphereEnemyIA as its target, then
 * disables itself so this happens once.
 */
using UnityEngine;

public class SphereEnemyDetectSensor : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            GetComponentInParent<SphereEnemyIA>().SetTarget(other.transform);
            gameObject.SetActive(false);
        }
    }
}
