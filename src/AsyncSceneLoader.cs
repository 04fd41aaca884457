/*
 * Loads the scene named in the nextLevel preference in the background while a slider shows
 * progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AsyncSceneLoader : MonoBehaviour
{
    public GameObject SliderLoad;
    public Slider Slider;

    void Start()
    {
        LoadScene(PlayerPrefs.GetString("nextLevel"));
    }

    public void LoadScene(string sceneIndex)
    {
        StartCoroutine(LoadAsync(sceneIndex));
    }

    IEnumerator LoadAsync(string sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
        SliderLoad.SetActive(true);
        while (!operation.isDone)
        {
            // Unity reports at most 0.9 until the scene activates, so progress is rescaled: 0.45
            // shows as 0.5.
            float progress = Mathf.Clamp01(operation.progress / .9f);

            Slider.value = progress;

            yield return null;
        }
    }
}
