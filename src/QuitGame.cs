/*
 * Closes the running application when QuitTheGame is called.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour
{
	public void QuitTheGame()
	{
		Application.Quit();
	}
}
