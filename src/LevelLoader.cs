/*
 * Scene loader that persists across scenes. LoadLevel stops audio and switches to
 * LevelLoaderScene, then starts loading the target scene in the background. It eases that scene's
 * Scrollbar towards the load progress and activates the target once loading reaches the point
 * where Unity holds it. Starting the game in LevelLoaderScene sends it on to MainMenu. The single
 * instance comes either from a scene object or is created on first use of Instance.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelLoader : MonoBehaviour
{
    private Scrollbar scrollbar;
    private static LevelLoader instance;
    public static Action OnLevelLoaded;

    public static LevelLoader Instance
    {
        get
        {
            if (instance == null)
            {
                // When no loader exists yet, a new object is made and kept across loads; Awake,
                // which runs during AddComponent, has already registered it.
                GameObject loader = new GameObject("LevelLoader");
                instance = loader.AddComponent<LevelLoader>();
                DontDestroyOnLoad(loader);
            }
            return instance;
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            // The object must persist because the loading coroutine runs on it and has to survive
            // the switch to LevelLoaderScene.
            DontDestroyOnLoad(gameObject);

            // Only at startup in this scene does the loader head to MainMenu. Loader copies in
            // later-loaded LevelLoaderScenes reach the Destroy branch instead, so they do not
            // restart that load.
            if (SceneManager.GetActiveScene().name == "LevelLoaderScene")
            {
                StartCoroutine(DelayedLoadLevel("MainMenu"));
            }
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    private IEnumerator DelayedLoadLevel(string sceneName)
    {
        yield return new WaitForSeconds(0.1f);
        LoadLevel(sceneName);
    }

    public void LoadLevel(string sceneName)
    {
        // Audio is stopped only when a SoundManager exists, so loading also works in scenes
        // without one.
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.StopMusic();
            SoundManager.Instance.StopSound();
        }

        StartCoroutine(LoadLevelAsync(sceneName));
    }

    private IEnumerator LoadLevelAsync(string sceneName)
    {
        // Waits until the loading screen is fully loaded before searching it; that scene must
        // contain an object named "Scrollbar".
        yield return SceneManager.LoadSceneAsync("LevelLoaderScene");
        scrollbar = GameObject.Find("Scrollbar").GetComponent<Scrollbar>();
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(sceneName);
        // While activation is held back, Unity stops progress at 0.9, which is why the loop below
        // tests against 0.9 rather than 1.
        asyncLoad.allowSceneActivation = false;

        while (asyncLoad.progress < 0.9f)
        {
            if (scrollbar != null)
            {
                // The bar eases instead of jumping: at 60 fps the factor is about 0.083, so each
                // frame closes roughly 8% of the gap to the real progress.
                scrollbar.value = Mathf.Lerp(scrollbar.value, asyncLoad.progress, Time.deltaTime * 5f);
            }
            yield return null;
        }

        // Listeners receive OnLevelLoaded before the new scene becomes active.
        OnLevelLoaded?.Invoke();
        asyncLoad.allowSceneActivation = true;
    }
}
