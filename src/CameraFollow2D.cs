/*
 * Moves the camera smoothly toward the target's position each frame, after other updates have run,
 * while keeping the camera's own depth.
 */
using UnityEngine;

public class CameraFollow2D : MonoBehaviour
{
    [Header("跟随目标")]
    public Transform target;

    [Header("平滑系数")]
    public float smoothTime = 0.2f;

    /// <summary>
    /// SmoothDamp updates this through ref on every call, so it has to persist between frames.
    /// </summary>
    private Vector3 velocity = Vector3.zero;

    void LateUpdate()
    {
        if (target == null)
            return;

        Vector3 targetPos = target.position;
        targetPos.z = transform.position.z; // ⭐关键：保持摄像机Z不变

        // smoothTime is roughly the number of seconds the camera takes to catch up.
        transform.position = Vector3.SmoothDamp(transform.position, targetPos, ref velocity, smoothTime);
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
