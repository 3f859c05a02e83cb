/*
 * Controls the start and end menus and the background music. Starting the game switches to the
 * game track, fades the start menu out and then hides it. Ending the game switches the track,
 * shows the end panel at zero alpha and fades it in.
 */
using System.Collections;
using UnityEngine;

public class StartGameController : MonoBehaviour
{
    public StartMenuAnimator menuAnimator;
    public StartMenuAnimator endMenuAnimator;
    public GameObject startMenuPanel;
    public GameObject endMenuPanel;

    public AudioClip startGameBGM;
    public AudioClip gameBGM;
    public AudioClip StopGameBGM;
    private AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.volume = 0.2f;
    }

    void Start()
    {
        PlayeBGM(startGameBGM);
        Time.timeScale = 1f;
    }

    public void PlayeBGM(AudioClip _clip)
    {
        // Returns early when the clip is already assigned, so calling it again with the same clip
        // does not restart it.
        if (audioSource.clip == _clip) return;
        audioSource.clip = _clip;
        audioSource.Play();
    }

    public void OnStartGame()
    {
        PlayeBGM(gameBGM);
        StartCoroutine(StartGameSequence());
    }

    IEnumerator StartGameSequence()
    {
        // 1️⃣ 淡出菜单
        yield return menuAnimator.FadeOut();

        // 2️⃣ 淡出完全结束后隐藏菜单
        startMenuPanel.SetActive(false);

        // 3️⃣ 恢复时间，让游戏可玩
        Time.timeScale = 1f;
    }

    public void OnEndGame()
    {
        PlayeBGM(StopGameBGM);
        endMenuPanel.SetActive(true);
        // Alpha is set to zero in the same frame the panel is activated, so the panel never
        // flashes fully visible before the fade.
        endMenuAnimator.canvasGroup.alpha = 0f;
        StartCoroutine(EndGameSequence());
    }

    IEnumerator EndGameSequence()
    {
        // 1️⃣ 淡入菜单
        yield return endMenuAnimator.FadeIn();

        // 3️⃣ 恢复时间，让游戏可玩
        Time.timeScale = 1f;
    }

    public void OnStopGame()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }
}
