/*
 * Keeps the camera at a fixed offset from a target, easing toward it each frame.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    private Vector3 offset;

    [SerializeField]
    private Transform target;

    [SerializeField]
    private float smoothTime;

    private void Awake()
    {
        // The offset comes from the starting scene layout, so target must be assigned before Awake
        // runs.
        offset = transform.position - target.position;
    }

    private void LateUpdate()
    {
        Vector3 targetPosition = target.position + offset;
        // SmoothDamp reads and updates currentVelocity through ref, so that field must persist
        // between frames.
        transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref currentVelocity, smoothTime);
    }

    private Vector3 currentVelocity = Vector3.zero;
}
