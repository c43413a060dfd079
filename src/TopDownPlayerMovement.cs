/*
 * Moves and turns the player on the ground plane using the InputHandler on the same object. Each
 * frame the 2D input becomes an XZ vector, the position advances along it, and the rotation turns
 * toward it.
 */
using UnityEngine;


public class TopDownPlayerMovement : MonoBehaviour
{
    InputHandler _input;
    [SerializeField]
    float moveSpeed;
    [SerializeField]
    float rotateSpeed;

    private void Awake()
    {
        // Needs an InputHandler on the same GameObject; Awake runs before any Update, so _input is
        // set first.
        _input = GetComponent<InputHandler>();
    }

    private void Update()
    {
        // Values from inputhandler are inherented into Movement Vector
        Vector3 moveVector = new Vector3(_input.InputVector.x, 0f, _input.InputVector.y);

        Vector3 targetVector = MoveTowardTarget(moveVector);
        RotateTowardMovementVector(targetVector);
    }

    private void RotateTowardMovementVector(Vector3 directionVector)
    {
        // This function rotates the player to corresponding movement direction
        if(directionVector.magnitude == 0) { return; }

        Quaternion targetRotation = Quaternion.LookRotation(directionVector);
        // rotateSpeed is degrees per frame, not per second, so the turning rate depends on frame
        // rate.
        transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, rotateSpeed);
    }

    private Vector3 MoveTowardTarget(Vector3 targetVector)
    {
        var speed = moveSpeed * Time.deltaTime;
        // Diagonal input is not normalized, so (1,0,1) moves about 1.41 times faster than a single
        // axis.
        var targetPosition = transform.position + (targetVector * speed);
        transform.position = targetPosition;

        return targetVector;
    }

}
