/*
 * Runs the car selection screen. CarNum indexes Cars and VCams together, and only that car's
 * virtual camera holds priority 12 while the rest sit at 8. Ownership is stored in PlayerPrefs
 * keys "u"+index, which CarsProperties.chkcars reads into Locked, and updateStats refreshes the
 * buttons and labels from that. Buying goes from Buy to a confirm or no-cash dialog, then to
 * YesConfirm, which deducts the price and saves. Selecting a car saves it and loads scene 3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SelectionManager : MonoBehaviour
{
    public int CarNum;
    public GameObject[] Cars;
    public GameObject[] VCams;
    public Text CarName,Price,rPrice;
    public GameObject selectbtn, buybtn;
    public GameObject SelectionControls, nocashD, confirmD, unlockedD;
    public GameObject Carsparent;
    public Text T_Coins;
    public GameObject loading;

    void Start()
    {
        // Car 0 is marked as owned on every start, so at least one car can be selected.
        PlayerPrefs.SetInt("u0",1);
        PlayerPrefs.Save();


        T_Coins.text=string.Empty+PlayerPrefs.GetInt("coins",500);
        CarNum=PlayerPrefs.GetInt("lastSelectedCar",0);
        updateStats();
        
foreach(GameObject x in VCams)
        {
            // Every camera drops to 8 first, so only the saved car's camera is left at 12.
            x.GetComponent<Cinemachine.CinemachineVirtualCamera>().m_Priority=8;
        }
        VCams[CarNum].GetComponent<Cinemachine.CinemachineVirtualCamera>().m_Priority=12;
    }

    public void NextCar()
    {
        
        // At the last index it wraps to 0; with three cars, CarNum 2 goes to 0. Cars and VCams
        // need the same length, because PreCar wraps using VCams.Length.
        if(CarNum<Cars.Length -1)
        {
            
            CarNum++;  
            VCams[CarNum].GetComponent<Cinemachine.CinemachineVirtualCamera>().m_Priority=12;
            VCams[CarNum-1].GetComponent<Cinemachine.CinemachineVirtualCamera>().m_Priority=8;
            Debug.Log(CarNum);
            updateStats();

        }  
        else
        {
           
            VCams[CarNum].GetComponent<Cinemachine.CinemachineVirtualCamera>().m_Priority=8;
            CarNum=0; 
           
            VCams[CarNum].GetComponent<Cinemachine.CinemachineVirtualCamera>().m_Priority=12;
            updateStats();
           
        }     
    }
    public void Buy()
    {
        SelectionControls.SetActive(false);
        rPrice.text=string.Empty+Cars[CarNum].GetComponent<CarsProperties>().Price;
        int x;
        x=PlayerPrefs.GetInt("coins",500);

        // Coins default to 500, so with no save a car priced at 800 opens the no-cash dialog.
        if(x>=Cars[CarNum].GetComponent<CarsProperties>().Price)
        {
            confirmD.SetActive(true);
        }
        else
        {
            nocashD.SetActive(true);
        }
    }

    public void NoCashOk()
    {
        nocashD.SetActive(false);
        SelectionControls.SetActive(true);
        buybtn.SetActive(true);
    }
    public void YesConfirm()
    {
        confirmD.SetActive(false);
        unlockedD.SetActive(true);
        selectbtn.SetActive(true);
        updateStats();
        PlayerPrefs.SetInt("u"+CarNum,1);
        PlayerPrefs.Save();
        int x=PlayerPrefs.GetInt("coins",500);
        // The price is taken from the saved balance: 500 coins and a price of 300 leave 200.
        x-=Cars[CarNum].GetComponent<CarsProperties>().Price;
        PlayerPrefs.SetInt("coins",x);
         PlayerPrefs.Save();
        PlayerManager.totalCoins=PlayerPrefs.GetInt("coins",500);
        // Runs again after saving so that chkcars sees the new "u" key and the buttons switch to
        // select.
        updateStats();
        Cars[CarNum].GetComponent<CarsProperties>().chkcars();
    }
    public void NoConfirm()
    {
        confirmD.SetActive(false);
        SelectionControls.SetActive(true);
        buybtn.SetActive(true);
    }

     public void Unlockedoks()
    {
        unlockedD.SetActive(false);
        selectbtn.SetActive(true);
        buybtn.SetActive(false);
        SelectionControls.SetActive(true);
    }
    public void updateStats()
    {
        // chkcars runs first so that Locked matches the saved keys before the buttons are chosen.
        Cars[CarNum].GetComponent<CarsProperties>().chkcars();
        CarName.text=Cars[CarNum].GetComponent<CarsProperties>().CarName;
        if(Cars[CarNum].GetComponent<CarsProperties>().Locked)
        {
            selectbtn.SetActive(false);
            buybtn.SetActive(true);
        }
        else
        {
            selectbtn.SetActive(true);
            buybtn.SetActive(false);
        }
        Price.text="$ "+Cars[CarNum].GetComponent<CarsProperties>().Price;
        T_Coins.text=string.Empty+PlayerPrefs.GetInt("coins",500);
    }
    public void PreCar()
    {
        
        if(CarNum>0)
        {
            CarNum--;
            VCams[CarNum].GetComponent<Cinemachine.CinemachineVirtualCamera>().m_Priority=12;
            VCams[CarNum+1].GetComponent<Cinemachine.CinemachineVirtualCamera>().m_Priority=8;
            Debug.Log(CarNum);
            updateStats();
        }  
        else
        {

            VCams[CarNum].GetComponent<Cinemachine.CinemachineVirtualCamera>().m_Priority=8;
            // Wraps from car 0 to the last index.
            CarNum=VCams.Length-1;

            VCams[CarNum].GetComponent<Cinemachine.CinemachineVirtualCamera>().m_Priority=12;
            updateStats();
        }     
    }

    public void BackBtn()
    {
        AdsManager.ShowUnity=true;
        loading.GetComponent<LoadingScreen>().sceneToLoad=1;
        loading.SetActive(true);
    }
    public void OnSelectCar()
    {
        AdsManager.ShowCB=true;
        PlayerManager.chrId=CarNum;
        // Saved so that MainMenu and this screen open on the same car next time.
        PlayerPrefs.SetInt("lastSelectedCar",CarNum);
        PlayerPrefs.Save();
        loading.GetComponent<LoadingScreen>().sceneToLoad=3;
        loading.SetActive(true);
    }
    
}
