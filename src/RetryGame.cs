/*
 * Resets the shared score to zero, then loads build-index scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class RetryGame : MonoBehaviour
{
    public void Retry()
    {
        ScoringSystem.theScore = 0;
        SceneManager.LoadScene(1);
    }
}
