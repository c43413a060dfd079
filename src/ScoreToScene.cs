/*
 * Displays the final score, copied once from the shared static score at Start and redrawn every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreToScene : MonoBehaviour
{
    public GameObject scoreText;
    [SerializeField] public int EndScore;


    private void Start()
    {
        EndScore = ScoringSystem.theScore;
    }

    private void Update()
    {
        scoreText.GetComponent<Text>().text = "Your Score: " + EndScore;
    }


}
