/*
 * Keeps the camera at the offset from the player that it had at Start, easing toward that spot
 * after each frame's movement.
 */
using UnityEngine;

public class PlayerFollow : MonoBehaviour
{
   public Transform PlayerTransform;
    [SerializeField] private Vector3 _cameraOffset;
    [Range (0.01f, 1f)]
    public float SmoothFactor = 0.5f;
    private void Start()
    {
        _cameraOffset = transform.position - PlayerTransform.position;
            }

    private void LateUpdate()
    {
        Vector3 newPos = PlayerTransform.position + _cameraOffset;
        // A fixed lerp factor closes a share of the remaining gap each frame, e.g. 0.5 halves it,
        // so smoothing depends on frame rate.
        transform.position = Vector3.Lerp(transform.position, newPos, SmoothFactor);
    }
}
