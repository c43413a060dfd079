using UnityEngine;
using UnityEngine.SceneManagement;
public class StartGame : MonoBehaviour
{
        public void Startting()
    {
        // Loads scene on screen
        // Starts Game Scene
        SceneManager.LoadScene(1);
    }
}
