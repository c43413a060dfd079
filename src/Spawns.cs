using UnityEngine;

public class Spawns : MonoBehaviour
{

    [SerializeField] private GameObject[] dog;
    [SerializeField] private Transform[] spawnPos;
    [SerializeField] private GameObject[] positionLocation;
    [SerializeField] private float minSeparationTime;
    [SerializeField] private float maxSeparationTime;

    private int spawncount;
    string rdmselect;


    public int countDog;

    private int randomInt;
    private int randomInt2;


    // Start is called before the first frame update
    void Start()
    {
        // This heeps the spawn count at 0
        countDog = 0;


        // Spawn position 0 is the referance point 
    }

    // Update is called once per frame
    void Update()
    {
        // Calling the randon selection method 

        if (countDog <= 7)
            Select();

  

    }


    /// <summary>
    /// Spawns one dog per call. Update calls it every frame while countDog is at most 7, giving
    /// eight dogs.
    /// </summary>
    void Select()
    {
        // The random ints if generated in the start function, will only generate one random int 
        // No matter how many times it is called because the user is stuck in the start function 

        // Selects int from 0 <== dog.length
        // To find dog to use 
        randomInt = Random.Range(0, dog.Length);

        // Selects int 1 <== spawnPos.Lenght 
        // To find a spawn point for that int
        randomInt2 = Random.Range(1, spawnPos.Length);


        // Instantiates the randomInt2 position, to the randomInt dog 
        Instantiate(dog[randomInt], spawnPos[randomInt2].position, Quaternion.identity);

        // Iterates by one
        countDog++;   
    }

    public float getCountDog()
    {
        return countDog;
          
    }
    
}
