/*
 * Shows a loading screen and updates its slider and percentage text while a scene loads in the
 * background.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    public GameObject loadingScreen;
    public Slider slider;
    public Text progressText;
    private AsyncOperation async;
    private bool doOnce;

    public static LevelLoader instance;

    private void Awake()
    {
        // Each Awake overwrites the static reference, so it points at the most recently woken
        // loader.
        instance = this;
    }

    public void LoadLevel(int sceneIndex)
    {
        StartCoroutine(LoadAsync(sceneIndex));
    }

    IEnumerator LoadAsync(int sceneIndex)
    {                 
        // This prevents any weird lag in the load scene.
        if (doOnce == false)
        {
            doOnce = true;
            async = SceneManager.LoadSceneAsync(sceneIndex);
            loadingScreen.SetActive(true);

            while (async.isDone == false)
            {
                // Dividing by 0.9 maps the reported progress onto the full bar; for example, 0.45
                // shows 50%.
                float progress = Mathf.Clamp01(async.progress / .9f);
                slider.value = progress;
                progressText.text = (int)(progress * 100f) + "%";
                yield return null;
            }
        }
    }
}
