/*
 * Moves the menu scene between three panels: main, car selection and level selection. Each move
 * raises one Cinemachine virtual camera to priority 12 and drops the other to 8, then swaps panels
 * after a short delay so the camera blend starts first. The coin counter reads the static
 * SkiddyGameManager.totalCoins, which is loaded from saved coins once in Start and redrawn on
 * every physics step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Cinemachine;
using UnityEngine.SceneManagement;

public class PanelManager : MonoBehaviour
{
    public GameObject mainMenu;
    public GameObject selectionMenu;
    public GameObject levelSelectionMenu;

    public Text TotalCoinsText;
    void Start()
    {
        SkiddyGameManager.totalCoins=PlayerPrefs.GetInt("coins",500);
        mainMenu.SetActive(true);
  
         updateCoins();      
    }

    /// <summary>
    /// Pads the count to three digits: 7 becomes "007", 42 becomes "042", and 150 or more prints
    /// unchanged.
    /// </summary>
    void updateCoins()
    {
         if(SkiddyGameManager.totalCoins<=9){
            TotalCoinsText.text="00"+SkiddyGameManager.totalCoins;
        }
        else if(SkiddyGameManager.totalCoins<=99){
            TotalCoinsText.text="0"+SkiddyGameManager.totalCoins;
        }
        else
        TotalCoinsText.text=string.Empty+SkiddyGameManager.totalCoins;
    }
  void FixedUpdate()
  {
      updateCoins();
  }

    public GameObject cam2;
    public GameObject cam3;


    public void OpenSelectionFromMenu()
    {
        StartCoroutine(s1to2());
    }
    IEnumerator s1to2()
    {
        cam2.GetComponent<CinemachineVirtualCamera>().Priority=12;
        yield return new WaitForSeconds(0.1f);
        // The main menu's OUT animation gets 0.5 seconds to play before the panel is hidden.
        mainMenu.GetComponent<Animator>().SetTrigger("OUT");

        yield return new WaitForSeconds(0.5f); 

        selectionMenu.SetActive(true);
        mainMenu.SetActive(false);

        
    }

    public void OpenmenuFromSelection()
    {
        StartCoroutine(s2to1());
    }
    
    IEnumerator s2to1()
    {
        cam2.GetComponent<CinemachineVirtualCamera>().Priority=8;
        yield return new WaitForSeconds(0.1f);
        selectionMenu.SetActive(false);
        // The panel is activated before the IN trigger is set so that its Animator is running when
        // the trigger arrives.
        mainMenu.SetActive(true);
        mainMenu.GetComponent<Animator>().SetTrigger("IN");

        yield return new WaitForSeconds(0.5f);

    }
    

    public void OpenLevelSelectionFromSelection()
    {
        StartCoroutine(s2to3());
        
    }

    IEnumerator s2to3()
    {

       // Both priorities change together so that cam3 becomes the highest and goes live in place
       // of cam2.
       cam2.GetComponent<CinemachineVirtualCamera>().Priority=8;
       cam3.GetComponent<CinemachineVirtualCamera>().Priority=12;

       yield return new WaitForSeconds(0.1f);
       
       selectionMenu.SetActive(false);
       levelSelectionMenu.SetActive(true);

       yield return new WaitForSeconds(0.5f);
    }

    public void OpenSelectionFromLevelSelection()
    {
        StartCoroutine(s3to2());
    }

    IEnumerator s3to2()
    {
       cam2.GetComponent<CinemachineVirtualCamera>().Priority=12;
       cam3.GetComponent<CinemachineVirtualCamera>().Priority=8;

        yield return new WaitForSeconds(0.1f);

        levelSelectionMenu.SetActive(false);
        selectionMenu.SetActive(true);
        
        yield return new WaitForSeconds(0.5f);
    }
    
}
