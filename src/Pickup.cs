/*
 * Destroys this pickup when a Player-tagged collider enters it and decrements the spawner's
 * countDog, which lets Spawns create more dogs.
 */
using UnityEngine;

public class Pickup : MonoBehaviour
{

    Spawns spawn;
    // Start is called before the first frame update
    private void Start()
    {
       spawn = FindObjectOfType<Spawns>();
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            print("Dog picked up");
            Destroy(this.gameObject);
            spawn.countDog--;
        }
    }
}
