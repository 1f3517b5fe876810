/*
 * Waits waitTime seconds, then shows a progress bar and loads scene 1 asynchronously, filling the
 * bar as loading proceeds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour {

	public float waitTime;
	public Slider sliderBar;
	// Use this for initialization
	void Start () {
		StartCoroutine (waitandLoad ());
	}
	IEnumerator waitandLoad(){
		yield return new WaitForSeconds (waitTime);
		sliderBar.gameObject.SetActive (true);
		StartCoroutine (LoadNewScene (1));
	}

	IEnumerator LoadNewScene(int sceneNum) {
		if (music.instance != null) music.instance.transform.parent = null;
		AsyncOperation async = SceneManager.LoadSceneAsync (sceneNum);
		while (!async.isDone) {
			// Unity's async progress stops at 0.9 until the scene activates, so dividing by 0.9
			// maps it onto 0 to 1; for example, 0.45 shows as 0.5.
			float progress = Mathf.Clamp01(async.progress / 0.9f);
			sliderBar.value = progress;
			yield return null;
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
