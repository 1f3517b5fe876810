/*
 * Runs a single level: it activates the chosen level object, counts its time down each physics
 * step on a slider, and ends the run by game over or level completion. Coins are shown from the
 * static totalCoins and stored under the "coins" PlayerPrefs key, with a default of 500.
 * Completion unlocks the next level, pays a reward, and awards stars from the time left when it
 * finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GamePlayManager : MonoBehaviour {
	public static int chrId;
	public GameObject[] levels;
	public static int LevelId = 0;

	[Space (10f)]
	public GameObject GameOverBox;

	public GameObject LevelCompleteBox;
	public GameObject PauseBox;
	public GameObject RewardBox;

	[Space (10f)]
	public Text StartText;

	public Text TotalCoinsText;
	public Text LevelText;
	public Text RewardText;

	[Space (10f)]
	public Slider fuelSlider;

	public Text fueltext;
	float t;
	bool timeStart;
	bool timeUp;
	bool levelComplete;
	bool isgameover;
	public static int totalCoins;
	int percentage = 100;

	[Space (10f)]
	public GameObject timeup;

	public GameObject timeupTip;
	public GameObject gameoverTip;
	public GameObject[] Stars;

	void Start () {
		Time.timeScale = 1;
		levels[LevelId].SetActive (true);
		totalCoins = PlayerPrefs.GetInt ("coins", 500);
		LevelText.text = "LEVEL " + (LevelId + 1);
		fuelSlider.maxValue = levels[LevelId].GetComponent<LevelStats> ().leveltime;
		// The level's leveltime is both the slider's maximum and the starting count, so a full
		// slider reads 100%.
		t = fuelSlider.value = levels[LevelId].GetComponent<LevelStats> ().leveltime;
		fueltext.text = (100) + "%";
		updateCoins ();
		timeStart = true;

	}

	void FixedUpdate () {
		// Once any of these flags is set, the countdown and percentage stop changing, so
		// percentage keeps its last value for the star check.
		if (timeStart && !timeUp && !levelComplete && !isgameover) {
			t -= Time.fixedDeltaTime;
			if (t <= 0)
			{
				timeUp = true;
				timeup.SetActive (true);
				// timeUp is set before GameOver is called so that it shows the time-up tip instead
				// of the game-over tip.
				GameOver ();
			}
			fuelSlider.value = t;
			// The cast truncates: with t 12.9 of a 30-second maximum, 43.0 becomes 43.
			percentage = (int) (t / fuelSlider.maxValue * 100);
			fueltext.text = percentage + "%";
		}
	}

	void LevelComplete () {
		StartCoroutine (DoLevelComplete ());
	}
	void GameOver () {
		// Setting this flag also stops the countdown in FixedUpdate.
		isgameover = true;
		if (timeUp)
		{
			timeupTip.SetActive (true);
		} else
		{
			gameoverTip.SetActive (true);
		}
		StartCoroutine (DoGameOver ());
	}
	void CollectCoin (int score) {
		StartCoroutine (DoCollectCoins (score));
	}
	IEnumerator DoCollectCoins (int score) {
		// The shown total rises by one every 0.1 s, so a score of 5 takes 0.5 s to count up.
		for (int i = 0; i < score; i++)
		{
			yield return new WaitForSeconds (0.1f);
			totalCoins++;
			updateCoins ();
		}
		// The stored total is read again and gets the whole score in one write, once the animation
		// ends.
		PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins", 500) + score);
		PlayerPrefs.Save ();
	}
	void updateCoins () {
		// Pads the count to three digits: 7 shows as "007" and 42 as "042".
		if (totalCoins <= 9)
		{
			TotalCoinsText.text = "00" + totalCoins;
		} else if (totalCoins <= 99)
		{
			TotalCoinsText.text = "0" + totalCoins;
		} else
		{
			TotalCoinsText.text = string.Empty + totalCoins;
		}
	}
	IEnumerator DoGameOver () {
		yield return new WaitForSeconds (0.1f);
		GameOverBox.SetActive (true);
		// Resets the in-memory count to the stored value.
		totalCoins = PlayerPrefs.GetInt ("coins", 500);
	}

	IEnumerator DoLevelComplete () {
		levelComplete = true;
		FindObjectOfType<music> ().gameObject.SetActive (false);
		totalCoins = PlayerPrefs.GetInt ("coins", 500);

		// This unlocks the next level only when it isn't unlocked yet: for LevelId 0 with a stored
		// value of 1, it stores 2.
		if (LevelId + 1 >= PlayerPrefs.GetInt ("uLevels", 1))
		{
			PlayerPrefs.SetInt ("uLevels", LevelId + 2);
		}

		int prevcoins = PlayerPrefs.GetInt ("coins", 500);

		// For example, LevelId 3 gives 100 + 15 = 115 coins.
		var reward = 100 + (LevelId * 5);
		PlayerPrefs.SetInt ("coins", prevcoins + reward);

		RewardText.text = string.Empty + reward;
		yield return new WaitForSeconds (0.1f);
		yield return new WaitForSeconds (0.8f);
		RewardBox.SetActive (true);
		yield return new WaitForSeconds (2.5f);
		RewardBox.SetActive (false);
		LevelCompleteBox.SetActive (true);
		int starsvalue = 0;
		// For example, 40% or more gives 3 stars, 26 to 39% gives 2, and 25% or less gives 1.
		if (percentage >= 40)
		{
			starsvalue = 3;
		} else if (percentage > 25)
		{
			starsvalue = 2;
		} else
		{
			starsvalue = 1;
		}
		int best = PlayerPrefs.GetInt ("levelStars" + LevelId, 0);
		// Only a better result than the stored best for this level is saved.
		if (starsvalue > best)
		{
			PlayerPrefs.SetInt ("levelStars" + LevelId, starsvalue);
			PlayerPrefs.Save ();
		}
		for (int i = 0; i < starsvalue; i++)
		{
			yield return new WaitForSeconds (0.5f);
			Stars[i].SetActive (true);
		}

	}

}
