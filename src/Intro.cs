/*
 * Shows a loading text, waits 2 seconds through Invoke and 1 more in a coroutine, then loads
 * build-index scene 1 asynchronously and writes its progress as a percentage each frame until the
 * load is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Intro : MonoBehaviour {
    private AsyncOperation ao;

    [SerializeField]
    private Text loading;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("LoadGame", 2f);
    }

    void LoadGame() {
        StartCoroutine(LoadLevelProgress());
    }

    IEnumerator LoadLevelProgress() {
        yield return new WaitForSeconds(1f);

        ao = SceneManager.LoadSceneAsync(1);

        while (!ao.isDone) {
            // Progress is a 0 to 1 fraction, so 0.45 becomes 45 and prints "Loading... 45%".
            loading.text = "Loading... " + (ao.progress * 100).ToString("00") + "%";
            yield return null;
        }
    }
}
