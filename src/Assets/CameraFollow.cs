/*
 * Keeps the camera trailing a target: it snaps to target plus offset at start, then eases toward
 * it each physics step.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    public Transform target;
    public Vector3 offset;
    public float smoothspeed = 0.125f;

    void Start()
    {
        Vector3 desiredPosition = target.position + offset;
        transform.position = desiredPosition;
    }

    void FixedUpdate()
    {
        Vector3 desiredPosition = target.position + offset;
        // Vector2.Lerp drops z, so z is pinned afterwards; each step covers 12.5% of the remaining
        // gap.
        Vector3 smoothposition = Vector2.Lerp(transform.position, desiredPosition, smoothspeed);

        smoothposition.z = -10f;
        transform.position = smoothposition;
    }
}
