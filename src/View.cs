/*
 * Forwards Player-tagged objects entering or leaving this trigger to ZombieAI, turning its vision
 * polling on or off.
 */
using UnityEngine;

public class View : MonoBehaviour {

    //!!!SCRIPT TO ASSIGN TO AI VIEW AREA PREFAB!!!
    public ZombieAI zombieAI;

    void OnTriggerEnter(Collider col)
    {
        if (col.transform.tag == "Player")
        {
            zombieAI.DetectVision();
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.transform.tag == "Player")
        {
            zombieAI.StopDetectVision();
        }
    }
}
