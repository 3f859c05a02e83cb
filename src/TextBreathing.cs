/*
 * Makes a TMP text's alpha swing between minAlpha and maxAlpha, keeping the color it had on Awake.
 */
using TMPro;
using UnityEngine;

public class TextBreathing : MonoBehaviour
{
    public float speed = 1f;      // 呼吸速度
    public float minAlpha = 0f;   // 最低透明度
    public float maxAlpha = 1f;   // 最高透明度

    private TMP_Text text;
    private Color baseColor;

    void Awake()
    {
        text = GetComponent<TMP_Text>();
        baseColor = text.color;
    }

    void Update()
    {
        // 0~1 的呼吸波
        float t = (Mathf.Sin(Time.unscaledTime * speed) + 1f) * 0.5f;

        // t runs from 0 to 1. When unscaledTime*speed is π/2, t is 1 and alpha is maxAlpha. One
        // cycle lasts 2π/speed seconds.
        float alpha = Mathf.Lerp(minAlpha, maxAlpha, t);

        text.color = new Color(
            baseColor.r,
            baseColor.g,
            baseColor.b,
            alpha
        );
    }
}
