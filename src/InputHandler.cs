/*
 * Each frame, reads the Horizontal and Vertical axes and the mouse position into read-only
 * properties that other components, such as the movement script, poll.
 */
using UnityEngine;

public class InputHandler : MonoBehaviour
{
    public Vector2 InputVector { get; private set; }
    public Vector3 Mouseposition { get; private set; }
    public void Update()
    {
        float horizontalAxis = Input.GetAxis("Horizontal");
        float verticalAxis = Input.GetAxis("Vertical");

        InputVector = new Vector2 (horizontalAxis, verticalAxis);
        Mouseposition = Input.mousePosition;

    }
}
