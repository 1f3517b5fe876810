/*
 * Controls the main menu. It shows only the last selected car model, keeps the coin label in step
 * with the saved coins, and has each button play a click sound before acting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public AudioClip BtnClickSFX;
    public GameObject Loading;
    public GameObject[] Cars;

    public Text Tcoins;


    // Start is called before the first frame update
    void Start()
    {
        int x= PlayerPrefs.GetInt("lastSelectedCar",0);
        foreach(GameObject g in Cars)
        {
            g.SetActive(false);
        } 
        // The saved index is used directly, so Cars needs an entry for every car index that can be
        // saved.
        Cars[x].SetActive(true);
        Tcoins.text=PlayerPrefs.GetInt("coins",500)+string.Empty;
    }

    

    public void Play()
    {
        StartCoroutine(playgame());
    }
    void FixedUpdate()
    {
        // Refreshed on every physics step so that coin changes saved elsewhere appear without any
        // callback.
        Tcoins.text=PlayerPrefs.GetInt("coins",500)+string.Empty;
        
    }
    IEnumerator playgame()
    {
        
        GetComponent<AudioSource>().PlayOneShot(BtnClickSFX);
        // The short delay lets the click sound start before the loading screen takes over and
        // loads scene 2.
        yield return new WaitForSeconds(0.15f);

        Loading.GetComponent<LoadingScreen>().sceneToLoad=2;
        Loading.SetActive(true);
    }
    public void MoreGames()
    {
        GetComponent<AudioSource>().PlayOneShot(BtnClickSFX);
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID_PLACEHOLDER");
    }
    public void LikeUs()
    {
        GetComponent<AudioSource>().PlayOneShot(BtnClickSFX);
        int x;
        x=PlayerPrefs.GetInt("rate",0);
        PlayerPrefs.SetInt("rate",x);
        PlayerPrefs.Save();
        Application.OpenURL("https://play.google.com/store/apps/details?id="+Application.identifier);
    }

}
