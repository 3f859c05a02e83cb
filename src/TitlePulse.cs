/*
 * Pulses the object's scale around its starting size, using unscaled time.
 */
using UnityEngine;

public class TitlePulse : MonoBehaviour
{
    public float scaleAmplitude = 0.05f; // 放大幅度（5%）
    public float speed = 1f;             // 呼吸速度

    private Vector3 baseScale;

    void Start()
    {
        baseScale = transform.localScale;
    }

    void Update()
    {
        // With an amplitude of 0.05, the factor swings between 0.95 and 1.05.
        float scale = 1f + Mathf.Sin(Time.unscaledTime * speed) * scaleAmplitude;
        transform.localScale = baseScale * scale;
    }
}
