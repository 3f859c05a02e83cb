/*
 * Fades a CanvasGroup in or out over fadeDuration, as coroutines the caller can yield on. Unscaled
 * time is used, so the fade runs even when Time.timeScale is 0.
 */
using System.Collections;
using UnityEngine;

public class StartMenuAnimator : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public float fadeDuration = 1f;

    void Awake()
    {
        // Overwrites any group assigned in the inspector with the one on this object.
        canvasGroup = GetComponent<CanvasGroup>();
    }

    void Start()
    {

    }

    public IEnumerator FadeIn()
    {
        float elapsed = 0f;
        while (elapsed < fadeDuration)
        {
            elapsed += Time.unscaledDeltaTime;
            canvasGroup.alpha = Mathf.Lerp(0f, 1f, elapsed / fadeDuration);
            yield return null;
        }
        // The last step can pass fadeDuration, so alpha is set exactly here. With a fadeDuration
        // of 0 the loop is skipped and alpha jumps straight to this value.
        canvasGroup.alpha = 1f;
    }

    // 菜单淡出
    public IEnumerator FadeOut()
    {
        float elapsed = 0f;
        while (elapsed < fadeDuration)
        {
            elapsed += Time.unscaledDeltaTime;
            canvasGroup.alpha = Mathf.Lerp(1f, 0f, elapsed / fadeDuration);
            yield return null;
        }
        canvasGroup.alpha = 0f;
    }
}
