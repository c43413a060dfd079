/*
 * Adds 150 to the shared static score when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class CollectDog : MonoBehaviour
{
    private void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            ScoringSystem.theScore += 150;
        }
    }
}
