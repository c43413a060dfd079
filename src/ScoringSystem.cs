using UnityEngine;
using UnityEngine.UI;

public class ScoringSystem : MonoBehaviour
{
    public GameObject scoreText;
    /// <summary>
    /// Static, so it is shared by every instance and kept across scene loads.
    /// </summary>
    public static int theScore;

    // Update is called once per frame
    void Update()
    {
        // score gets put into script
        scoreText.GetComponent<Text>().text = "SCORE: " + theScore;

    }
}
