/*
 * Runs a scripted camera tour on the Cinemachine virtual camera. Follow is pointed at two focus
 * targets in turn and then back at the player, and at each stop the orthographic size eases toward
 * a zoom value. Only one tour coroutine runs at a time.
 */
using Cinemachine;
using System.Collections;
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public GameContext context;
    public float zoomOutSize = 15f;
    public float zoomInSize = 5f;
    public float zoomSpeed = 1f; // 缩放速度
    public Transform[] focusTargets;
    public float moveDuration = 1.2f;

    private int currentIndex = 0;

    private Coroutine sequenceCoroutine;

    public void PlaySequence()
    {
        // Stopping the running tour first keeps two tours from overwriting Follow and the lens
        // size in the same frames.
        if (sequenceCoroutine != null)
            StopCoroutine(sequenceCoroutine);

        sequenceCoroutine = StartCoroutine(SequenceRoutine());
    }

    /// <summary>
    /// Needs at least two entries in focusTargets and a player in the context.
    /// </summary>
    IEnumerator SequenceRoutine()
    {
        // 看1
        yield return MoveAndZoom(focusTargets[0], zoomOutSize);

        // 看2
        yield return MoveAndZoom(focusTargets[1], zoomOutSize);

        // 回主角
        yield return MoveAndZoom(context.player.transform, zoomInSize);
    }

    IEnumerator MoveAndZoom(Transform followTarget, float targetZoom)
    {
        context.virtualCamera.Follow = followTarget;

        float startZoom = context.virtualCamera.m_Lens.OrthographicSize;
        float t = 0f;
        // Follow switches at once and only the lens size is eased. With a start size of 5, a
        // target of 15 and a moveDuration of 1.2, progress is 0.5 after 0.6 s and the size is 10.
        while (t < moveDuration)
        {
            t += Time.deltaTime;
            float progress = t / moveDuration;
            context.virtualCamera.m_Lens.OrthographicSize = Mathf.Lerp(startZoom, targetZoom, progress);
            yield return null;
        }

        // The last frame can overshoot moveDuration, so the exact target size is set here.
        context.virtualCamera.m_Lens.OrthographicSize = targetZoom;
    }
}
