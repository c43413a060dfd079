/*
 * Counts down from secondsLeft to zero in one-second steps, updating a "00:SS" label and loading
 * the EndGame scene at zero. Update starts the coroutine only when none is running, using the
 * takingAway flag that the coroutine sets and clears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public int secondsLeft = 30;
    public GameObject textDisplay;
    public bool takingAway = false;

    // Start is called before the first frame update
    void Start()
    {
        textDisplay.GetComponent<Text>().text = "00:" + secondsLeft;
    }

    // Update is called once per frame
    void Update()
    {
        // Without the takingAway check, a new coroutine would start every frame and the count
        // would drop many times per second.
        if (takingAway == false && secondsLeft > 0)
        {
            StartCoroutine(TimerTake());
            print("lol");
        }
    }

    IEnumerator TimerTake()
    {
        takingAway = true;
        yield return new WaitForSeconds(1);
        secondsLeft -= 1;
        // Pads single digits, e.g. 9 shows as 00:09 rather than 00:9.
        if (secondsLeft < 10)
        {
            textDisplay.GetComponent<Text>().text = "00:0" + secondsLeft;
        }
        else
        {
            textDisplay.GetComponent<Text>().text = "00:" + secondsLeft;
        }

        if (secondsLeft == 0)
        {
            print("ok");
            SceneManager.LoadScene("EndGame");
        }

        takingAway = false;
    }
}
