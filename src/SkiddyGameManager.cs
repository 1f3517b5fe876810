/*
 * Runs one timed car level. Start activates the level and car chosen by the static LevelId and
 * carId and loads the coin total from PlayerPrefs, and InitializeGame then hands control to the
 * player. FixedUpdate drains a countdown, seeded from the level's leveltime, into the fuel slider
 * and ends the game when it reaches zero. Completing a level pays a reward, unlocks the next level
 * and stores the best star rating in PlayerPrefs, and the buttons reload scenes or switch the
 * steering mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;
using UnityEngine.EventSystems;
using Invector.CharacterController;
using UnityStandardAssets.CrossPlatformInput;

public class SkiddyGameManager : MonoBehaviour {
	/// <summary>
	/// Static, so it survives the scene reloads done by Restart and Next and selects the level on
	/// the next Start.
	/// </summary>
	public static int LevelId=0;
	public static int carId;
	public GameObject[] cars;
	public GameObject[] levels;
	private GameObject playerCar;
	public GameObject InitCam;
	public GameObject initCam2;
	public GameObject FollowCam;
	public GameObject GameOverBox;
	public GameObject LevelCompleteBox;
	public GameObject PauseBox;
	public GameObject RewardBox;
	public GameObject PausebBtn;
	public Text StartText;
	public Text TotalCoinsText;
	public Text LevelText;
	public Text RewardText;
	public GameObject LevelCompleteCam;
	public GameObject gheesy;
	public static int totalCoins;
	public AudioClip coinPickSound;
	public GameObject[] FinishParticles;
	public GameObject GameOverParty;
	public AudioClip victoryMusic;
	public GameObject cineCam;
	public Slider fuelSlider;
	public Text fueltext;
	/// <summary>
	/// Remaining time as a percentage; DoLevelComplete reads it to set the star rating.
	/// </summary>
	int percentage=100;
	float t;
	bool timeStart=false;
	bool timeUp;
	bool levelComplete=false;
	bool isgameover=false;
	public GameObject timeup;
	public GameObject timeupTip;
	public GameObject gameoverTip;
	public GameObject controlBtns;
	public Button touchBtn;
	public Button steeringBtn;
	public GameObject [] Stars;


	// Use this for initialization
	void OnEnable(){
		
		
	}

	void OnDisable(){
		

	}

	void Start () {
		// Reset here because Pause sets the time scale to 0, and Restart and Next reload the scene
		// without restoring it.
		Time.timeScale = 1;
		levels [LevelId].SetActive (true);
		playerCar = cars [carId];
		playerCar.SetActive (true);
		totalCoins = PlayerPrefs.GetInt ("coins",500);
		LevelText.text = "LEVEL " + (LevelId + 1);

		fuelSlider.maxValue = levels [LevelId].GetComponent<LevelStats> ().leveltime;
		// The slider and the countdown t both start at the full level time, so the fuel bar begins
		// full.
		fuelSlider.value = t= levels [LevelId].GetComponent<LevelStats> ().leveltime;
		fueltext.text = 100 + "%";
		updateCoins ();
		StartCoroutine (InitializeGame());
		updateTouchBtns();
	}


	private void updateTouchBtns(){
		// Highlights the selected steering mode's button with a wide white outline and gives the
		// other a thin black one.
		if(RCC_Settings.Instance.useSteeringWheelForSteering){
			
			steeringBtn.gameObject.GetComponent<Outline>().effectColor = Color.white;
			steeringBtn.gameObject.GetComponent<Outline>().effectDistance = new Vector2(4,-4);
		
			touchBtn.gameObject.GetComponent<Outline>().effectColor = Color.black;
			touchBtn.gameObject.GetComponent<Outline>().effectDistance = new Vector2(1,-1);
		}else{
			
			steeringBtn.gameObject.GetComponent<Outline>().effectColor = Color.black;
			steeringBtn.gameObject.GetComponent<Outline>().effectDistance = new Vector2(1,-1);
		
			touchBtn.gameObject.GetComponent<Outline>().effectColor = Color.white;
			touchBtn.gameObject.GetComponent<Outline>().effectDistance = new Vector2(4,-4);
		}
	}

	void FixedUpdate()
	{

		if (timeStart && !timeUp && !levelComplete && !isgameover) {
			
			// Subtracting the fixed delta keeps t in seconds, because this runs once per physics
			// step.
			t -= Time.fixedDeltaTime;
			if (t <= 0)
			{
				timeUp = true;
				timeup.SetActive (true);
				// GameOver sets isgameover, so the guard above halts the countdown from the next
				// step on.
				GameOver ();

			}
			fuelSlider.value = t;
			// Example: leveltime 60 and t 15 give (15 / 60) * 100 = 25, shown as 25%.
			percentage = (int)((t / fuelSlider.maxValue) * 100);
			fueltext.text = percentage + "%";
		}
	}

	IEnumerator InitializeGame(){
		playerCar.GetComponent<RCC_CarControllerV3>().canControl = true;
		cineCam.SetActive (false);
		FollowCam.SetActive (true);
		timeStart = true;
		controlBtns.SetActive (true);
		StartText.text = "GO";
		StartText.gameObject.SetActive (true);
		// GO stays up for 0.9 seconds; 0.1 seconds later the PlayerCar script and the pause button
		// turn on.
		yield return new WaitForSeconds (0.9f);	
		StartText.gameObject.SetActive (false);
		yield return new WaitForSeconds (0.1f);	
		playerCar.GetComponent<PlayerCar>().enabled=true;
		PausebBtn.SetActive (true);
	}

	void LevelComplete(){
		StartCoroutine (DoLevelComplete ());
	}

	void GameOver(){
		isgameover = true;

		if (timeUp) {
			timeupTip.SetActive (true);
		} else {
			gameoverTip.SetActive (true);
		}
		controlBtns.SetActive (false);
		cineCam.SetActive (true);
		FollowCam.SetActive (false);
		StartCoroutine (DoGameOver ());
	}

	void CollectCoin(int score){
		if (playerCar) {
			playerCar.GetComponent<AudioSource> ().PlayOneShot (coinPickSound);
		}
		StartCoroutine (DoCollectCoins(score));
	}
	IEnumerator DoCollectCoins(int score){
		// Coins count up on screen at one per 0.1 seconds; the saved total is written once at the
		// end, added to a fresh PlayerPrefs read.
		for (int i = 0; i < score; i++) {
			yield return new WaitForSeconds (.1f);
			totalCoins++;
			updateCoins ();
		}
		PlayerPrefs.SetInt ("coins",PlayerPrefs.GetInt ("coins",500) + score);
		PlayerPrefs.Save ();
	}
	void updateCoins(){
		// Pads to three digits: 7 shows as 007, 42 as 042, 500 as 500.
		if (totalCoins <= 9) {
			TotalCoinsText.text = "00" + totalCoins;
		} else if (totalCoins <= 99) {
			TotalCoinsText.text = "0" + totalCoins;
		} else {
			TotalCoinsText.text = string.Empty + totalCoins;
		}
	}
	IEnumerator DoGameOver(){
		Instantiate (GameOverParty, playerCar.transform.position,GameOverParty.transform.rotation);
		yield return new WaitForSeconds (.5f);
		playerCar.GetComponent<RCC_CarControllerV3>().enabled=false;
		GameOverBox.SetActive (true);
		// Reloads the static total from the saved value.
		totalCoins = PlayerPrefs.GetInt ("coins",500);

	}

	IEnumerator DoLevelComplete(){
		levelComplete = true;
		cineCam.SetActive (true);
		FollowCam.SetActive (false);
		controlBtns.SetActive (false);
		LevelCompleteCam.GetComponent<GameOverCam> ().assignCam (playerCar.transform);
		FindObjectOfType<music> ().gameObject.SetActive (false);
		playerCar.GetComponent<RCC_CarControllerV3>().enabled=false;
		playerCar.GetComponent<AudioSource> ().clip = victoryMusic;
		playerCar.GetComponent<AudioSource> ().loop = true;
		playerCar.GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (.3f);	
		GenerateFinishParticles ();
		totalCoins = PlayerPrefs.GetInt ("coins",500);
		// Unlocks the next level only when this raises the stored count: finishing level index 0
		// with uLevels at 1 stores 2.
		if ((LevelId + 1) >= PlayerPrefs.GetInt("uLevels", 1)) {
			PlayerPrefs.SetInt ("uLevels", LevelId + 2);
		}

		int coins = PlayerPrefs.GetInt ("coins",500);
		// The reward grows by 5 per level index, so LevelId 3 pays 115.
		int reward = 100 + (LevelId * 5);
		PlayerPrefs.SetInt ("coins",coins + reward);
		RewardText.text = string.Empty + reward;
		yield return new WaitForSeconds (.1f);
		playerCar.GetComponent<Rigidbody>().isKinematic=true;
		yield return new WaitForSeconds (.8f);	
		RewardBox.SetActive (true);
		yield return new WaitForSeconds (2.5f);	
		RewardBox.SetActive (false);
		LevelCompleteBox.SetActive (true);

		int starsvalue = 0;
		// Integer percentages map to stars: 40 or more gives 3, 26 to 39 gives 2, and 25 or less
		// gives 1.
		if (percentage >= 40) {
			starsvalue = 3;
		} else if (percentage > 25) {
			starsvalue = 2;
		} else {
			starsvalue = 1;
		}
		// The star count is saved only when it beats this level's stored best.
		int best = PlayerPrefs.GetInt ("levelStars"+LevelId, 0);
		if (starsvalue > best) {
			PlayerPrefs.SetInt ("levelStars"+LevelId, starsvalue);
			PlayerPrefs.Save ();
		}

		// Stars needs at least three entries; each star appears 0.5 seconds after the previous
		// one.
		for (int i = 0; i < starsvalue; i++) {
			yield return new WaitForSeconds (.5f);	
			Stars [i].SetActive (true);
		}
	}
	void GenerateFinishParticles(){
		GameObject col = GameObject.FindGameObjectWithTag ("LevelCompleteCollider");
		// Picks one finish effect at random and parents it to the LevelCompleteCollider-tagged
		// object, 5 units above it in local space.
		int num = UnityEngine.Random.Range(0,FinishParticles.Length);
		GameObject expart = Instantiate (FinishParticles [num], new Vector3(col.transform.position.x,col.transform.position.y+2,col.transform.position.z),FinishParticles[num].transform.rotation); 
		expart.transform.parent = col.transform;
		expart.transform.localPosition=new Vector3 (0,5,0);
	}

	public void Restart(){
		SceneManager.LoadScene (2);
	}
	public void Next(){
		// LevelId stops at 49, so Next on that level replays it.
		if (LevelId < 49) {
			LevelId++;
		}
		SceneManager.LoadScene (2);
	}

	public void Home(){
		Time.timeScale = 1;
		SceneManager.LoadScene (1);
	}

	public void Pause(){
		// A time scale of 0 also stops FixedUpdate, which freezes the countdown; Resume and Home
		// set it back to 1.
		Time.timeScale = 0;
		controlBtns.SetActive (false);
		PauseBox.SetActive (true);
		totalCoins = PlayerPrefs.GetInt ("coins",500);
	}

	public void Resume(){
		controlBtns.SetActive (true);
		PauseBox.SetActive (false);
		Time.timeScale = 1;
	}
	public void Steering(){
		
		RCC_Settings.Instance.useSteeringWheelForSteering=true;
		updateTouchBtns();
	}

	public void Touch(){
		RCC_Settings.Instance.useSteeringWheelForSteering=false;
		updateTouchBtns();
	}
}
