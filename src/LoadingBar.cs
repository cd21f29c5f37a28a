/*
 * Runs a loading screen that additively loads build-index scene 2. LoadLevel01 resets the slider,
 * shows the screen and starts a coroutine. The coroutine waits a second, starts the load with
 * activation held back, and then mirrors progress on the slider each frame. At 0.8 the text
 * switches to initializing, and at 0.9 it hides the screen and MainObject and lets the scene
 * activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingBar : MonoSingleton<LoadingBar>
{
    private AsyncOperation ao;
    public GameObject loadingScreen;
    public Slider loadingBar;
    public Text loadingText;
    public GameObject MainObject;
    void Awake()
    {
        Instance = this;
    }
    public void LoadLevel01()
    {
        loadingBar.value = 0;
        loadingScreen.SetActive(true);
        loadingText.text = "Loading....";
        StartCoroutine(LoadLevelProgress());
    }
    IEnumerator LoadLevelProgress()
    {
        yield return new WaitForSeconds(1f);
        ao = SceneManager.LoadSceneAsync(2, LoadSceneMode.Additive);
        // While activation is held, Unity stops progress at 0.9 and isDone stays false, so the
        // loop runs until activation is allowed below.
        ao.allowSceneActivation = false;
        while (!ao.isDone)
        {
            loadingBar.value = ao.progress;

            // Progress can step past 0.8 unevenly, so the text is set on every frame at or past
            // it.
            if (ao.progress >= 0.8f)
            {
                loadingText.text = "Initializing...";
            }
            // This relies on progress resting at exactly 0.9 while activation is held.
            if (ao.progress == 0.9f)
            {
                loadingScreen.SetActive(false);
                MainObject.SetActive(false);
                ao.allowSceneActivation = true;
            }
            Debug.Log(ao.progress);
            yield return null;
        }
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
