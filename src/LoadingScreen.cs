/*
 * Starts an async load of sceneToLoad as soon as the object is first enabled, then drives the
 * slider from the load progress until the load finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
    public Slider sliderBar;
    public int sceneToLoad=0;
    public float waitTime=0.2f;

    void Start()
    {
        StartCoroutine(LoadNewScene(sceneToLoad));
    }
    IEnumerator LoadNewScene(int sceneNum)
    {
       
        // The music leaves the outgoing scene's camera first, or it would go with it.
        if (music.instance != null) music.instance.transform.parent = null;
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneToLoad);
        yield return new WaitForSeconds(waitTime);
        while(!async.isDone)
        {
            // Async progress only reaches 0.9 before the scene activates, so it is rescaled: 0.45
            // shows as 0.5, and 0.9 shows as full.
            float progress = Mathf.Clamp01(async.progress / .9f);
            sliderBar.value = progress;
            yield return null;
        }
    }
    
}
