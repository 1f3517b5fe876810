/*
 * Drives the level-select scene. A mode panel and a levels panel swap in place, and each choice is
 * written into static PlayerManager fields. Leaving the scene goes through the loading object,
 * whose LoadingScreen reads sceneToLoad when it starts. Free mode opens only once enough levels
 * are unlocked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public GameObject loading;
    public GameObject nextbtn;
    public GameObject LevelsPanel;
    public GameObject ModePanel;

    public Text T_Cash;
    
    public Text LevelsText;

    public GameObject _freeMode;
    public GameObject _freemodeLock;
    // Start is called before the first frame update
    void Start()
    {
        ModePanel.SetActive(true);
        LevelsPanel.SetActive(false);
        // Here uLevels is read with a default of 0, so with no saved key the label shows "0/ 15".
        // A saved value of 4 shows "3/ 15".
        LevelsText.text=(Mathf.Clamp(PlayerPrefs.GetInt("uLevels")-1,0,15))+"/ 15";
        T_Cash.text=PlayerPrefs.GetInt("coins",500)+string.Empty;

        // Free mode needs uLevels of at least 6. For example, 6 gives 5 >= 5, which unlocks it.
        if((PlayerPrefs.GetInt("uLevels")-1)>=5)
        {
            _freeMode.GetComponent<Button>().interactable=true;
            _freemodeLock.SetActive(false);
        }
        else
        {
            _freeMode.GetComponent<Button>().interactable=false;
            _freemodeLock.SetActive(true);
        }

    }
    public void SelectLevel(int id)
    {
        nextbtn.GetComponent<Animator>().SetTrigger("go");
        nextbtn.SetActive(true);
        PlayerManager.LevelId=id; 
    }
    public void next()
    {
        AdsManager.ShowCB=true;
        StartCoroutine(WaitandLoad());
    }
    public void back()
    {
        AdsManager.ShowUnity=true;
        // sceneToLoad must be set before the object is activated, because the loader reads it in
        // Start.
        loading.GetComponent<LoadingScreen>().sceneToLoad=2;
        loading.SetActive(true);
    }
    public void GotoLevels()
    {
        PlayerManager.SelectedMode=0;
        ModePanel.SetActive(false);
        LevelsPanel.SetActive(true);
    }
    public void GotoModes()
    {
        ModePanel.SetActive(true);
        LevelsPanel.SetActive(false);   
    }
    public void FreeMode()
    {
        PlayerManager.SelectedMode=1;
        loading.GetComponent<LoadingScreen>().sceneToLoad=4;
        loading.SetActive(true);
    }

    IEnumerator WaitandLoad()
    {
        loading.GetComponent<LoadingScreen>().sceneToLoad=4;
        Debug.Log("shit1");
        yield return new WaitForFixedUpdate();
        loading.SetActive(true);
        Debug.Log("shit2");
    }
}
