/*
 * Runs one gameplay round: it turns on the level (or the free-mode root) picked by the static
 * LevelId and SelectedMode, puts the character chosen by chrId at its spawn point, and counts down
 * a timer shown as a fuel bar. Start freezes time behind the objective box. StartGame runs the
 * intro camera, and FixedUpdate then ticks the timer until the round ends as a level complete or a
 * game over. FadeScreen does every swap behind a fade: the first reveal, car to foot, and foot to
 * car. Coins, unlocked levels and stars are stored in PlayerPrefs, and the button handlers reload
 * scenes through the loading screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;
using UnityEngine.UI;

public class PlayerManager : MonoBehaviour
{
    public GameObject _InvectorCanvas, _RCC_Canvas, _FadeCanvas, _GamePlayCanvas;
    public GameObject[] Player_Cars;
    public GameObject[] Player_Characters;
    public GameObject _InvectorCam, _RccCam, _StartCam, _FlyCam;
    public GameObject _compass, miniMap;
    public GameObject CarControls, OtherControls;
    /// <summary>
    /// Tells which form is active: true after ConvertToCar and false after ConvertToCharacter.
    /// Update and ShootMissile read it to choose the toggle direction and the object that fires.
    /// </summary>
    bool isCar;
    public Text KillsCounter;
    int lastvalue;
    /// <summary>
    /// These statics are kept across scene loads, so Restart and Next can reload the scene with the
    /// same character, level and mode. SelectedMode 1 means free mode, and any other value plays
    /// levels[LevelId].
    /// </summary>
    public static int chrId;
    public static int LevelId = 0;
    public static int SelectedMode = 0;
    [Space(10)]
    public GameObject[] levels;
    public GameObject FreeMode;
    [Space(10)]
    public GameObject GameOverBox, LevelCompleteBox, GameCompleteBox, PauseBox, ObjectiveBox, RateUsBox;
    [Space(10)]
    public Text ObjectiveText, RewardText, LevelText, TotalCoinsText;
    [Space(10)]
    public Slider fuelSlider;
    public Text fueltext;
    /// <summary>
    /// Seconds left in the round. FixedUpdate only counts it down after timeStart is set and while
    /// no end flag (timeUp, levelComplete, isgameover) is set.
    /// </summary>
    float t;
    bool timeStart, timeUp, levelComplete, isgameover;
    public static int totalCoins;
    [Space(10)]
    public GameObject timeup;
    public GameObject timeupTip, gameoverTip;
    public static int kills;
    public GameObject[] Stars, Stars2;
    public GameObject loading;
    public static vThirdPersonCamera _vCam;
    public GameObject flyBtn, LandBtn;
    public GameObject flyControls;
    public vThirdPersonCameraListData vcamSettings;
    public CinemachineVirtualCamera flyVcam;
    /// <summary>
    /// l1 counts fixed steps between enemy-count refreshes. percentage is the share of time left,
    /// and it stays 100 until the timer runs, so a round that ends before that gets 3 stars.
    /// </summary>
    int l1,percentage=100;
    /// <summary>
    /// Sets camera state 2 to a narrow ±5 range on every load; FadeScreen(0) widens it after the
    /// first reveal.
    /// </summary>
    void Awake()
    {
        _vCam = _InvectorCam.GetComponent<vThirdPersonCamera>();
        if (SelectedMode == 1){
             FreeMode.SetActive(true);
        }
        else{
        levels[LevelId].SetActive(true);
        }

        vcamSettings.tpCameraStates[2].xMinLimit = -5;
        vcamSettings.tpCameraStates[2].xMaxLimit = 5;
        vcamSettings.tpCameraStates[2].yMinLimit = -5;
        vcamSettings.tpCameraStates[2].yMaxLimit = 5;
    }

    /// <summary>
    /// Waits one fixed step, then hides the controls and shows the objective box. Setting timeScale
    /// to 0 freezes the scene until StartGame is called.
    /// </summary>
    IEnumerator changeAlphaTo1()
    {
        yield return new WaitForFixedUpdate();
        CarControls.SetActive(false);
        OtherControls.SetActive(false);
        ObjectiveBox.SetActive(true);
        _GamePlayCanvas.GetComponent<CanvasGroup>().alpha = 1;
        Time.timeScale = 0;
    }


    /// <summary>
    /// Both branches read LevelProperties from the active root for the spawn point, the timer
    /// length and the camera to aim. The timer length fills the fuel slider and t, so the bar
    /// starts full.
    /// </summary>
    void Start()
    {
        Time.timeScale = 1;
        kills = 0;
        Player_Characters[chrId].SetActive(true);
        Transform SpawnPoint;

        if (SelectedMode == 1){
            SpawnPoint = FreeMode.GetComponent<LevelProperties>().SpawnPoint;
             fuelSlider.maxValue = FreeMode.GetComponent<LevelProperties>().levelTime;
            fuelSlider.value = FreeMode.GetComponent<LevelProperties>().levelTime;
            t = FreeMode.GetComponent<LevelProperties>().levelTime;

            // Spawns 2 units above the point. Free mode keeps only the spawn yaw, so the character
            // stands upright.
            Player_Characters[chrId].transform.position = SpawnPoint.position + Vector3.up * 2;
            Player_Characters[chrId].transform.rotation = Quaternion.Euler(0, SpawnPoint.rotation.eulerAngles.y, 0);

            FreeMode.GetComponent<LevelProperties>().LastCam.GetComponent<CinemachineVirtualCamera>().LookAt = Player_Characters[chrId].transform;
            FreeMode.GetComponent<LevelProperties>().LastCam.GetComponent<CinemachineVirtualCamera>().Follow = Player_Characters[chrId].transform;
        }
        else{
        SpawnPoint = levels[LevelId].GetComponent<LevelProperties>().SpawnPoint;
        fuelSlider.maxValue = levels[LevelId ].GetComponent<LevelProperties>().levelTime;
        fuelSlider.value = levels[LevelId].GetComponent<LevelProperties>().levelTime;
        t = levels[LevelId].GetComponent<LevelProperties>().levelTime;
        Player_Characters[chrId].transform.position = SpawnPoint.position + Vector3.up * 2;
        Player_Characters[chrId].transform.rotation = SpawnPoint.rotation;

        levels[LevelId].GetComponent<LevelProperties>().LastCam.GetComponent<CinemachineVirtualCamera>().LookAt = Player_Characters[chrId].transform;
        levels[LevelId].GetComponent<LevelProperties>().LastCam.GetComponent<CinemachineVirtualCamera>().Follow = Player_Characters[chrId].transform;
        }

        _compass.GetComponent<Compass>().Player = Player_Characters[chrId].transform;
        miniMap.GetComponent<bl_MiniMap>().SetTarget(Player_Characters[chrId]);


        // With no stored value the balance starts at 500, and every read of "coins" below uses the
        // same default.
        totalCoins = PlayerPrefs.GetInt("coins", 500);
        if (SelectedMode == 1){
            LevelText.text = "FREE MODE" ;
        }
        else{
        LevelText.text = "LEVEL " + (LevelId+1);
        }
        fueltext.text = 100 + "%";

        updateCoins();
        StartCoroutine(changeAlphaTo1());

    }

    /// <summary>
    /// Called while time is frozen. ShowStartCam sets timeScale back to 1 before its first wait, so
    /// the intro delay can elapse.
    /// </summary>
    public void StartGame()
    {
        ObjectiveBox.SetActive(false);
        // Runs on-foot play at 0.04 s fixed steps; ConvertToCar sets 0.02 s and ConvertToCharacter
        // sets 0.04 s again.
        Time.fixedDeltaTime = 0.04f;
        if (SelectedMode == 1){
        KillsCounter.text = "Kills: " + kills + "";}
        else{
            lastvalue = UpdateEnemies();
            KillsCounter.text = "Ememies: " + lastvalue + "";
        }
        StartCoroutine(ShowStartCam((SelectedMode == 1 ? FreeMode : levels[LevelId]).GetComponent<LevelProperties>().waitTime));
    }

    /// <summary>
    /// The timer ticks per fixed step, so t falls by simulated seconds whatever the fixed step
    /// size. For example, with 120 s and 30 s left, percentage is 25.
    /// </summary>
    void FixedUpdate()
    {
        if (timeStart && !timeUp && !levelComplete && !isgameover)
        {
            t -= Time.fixedDeltaTime;
            if (t <= 0)
            {
                timeUp = true;
                if (SelectedMode == 1){
                     LevelComplete();
                }
                else{
                timeup.SetActive(true);GameOver();}
            }
            fuelSlider.value = t;
            percentage = (int)((t / fuelSlider.maxValue) * 100);
            fueltext.text = "" + percentage + "%";
            // l1 runs 0..14 before the first refresh and 1..14 after it, so the label refreshes
            // after 15 steps and then every 14 steps (0.56 s at 0.04 s steps).
            if(l1==14)
            {
            if (SelectedMode == 1){
            KillsCounter.text = "Kills: " + kills + "";}
            else{
                lastvalue = UpdateEnemies();
                KillsCounter.text = "Ememies: " + lastvalue + "";}
            
                l1=0;
            }
            l1++;

            // Only the level branch updates lastvalue, so level mode is won as soon as a refresh
            // counts zero living enemies.
            if(lastvalue == 0 && SelectedMode!=1 ){
                LevelComplete();
            }
        }
    }

    void Update()
    {
        if(Fly.canfly && !flyBtn.activeSelf)
        {
            // The coroutine turns the button on at once, so Update does not start a second copy on
            // the next frame.
            StartCoroutine(keepFlyBtnOn());
        }

        // Checked each frame, not each fixed step, so one press swaps once; not while timeScale is 0.
        if (Time.timeScale > 0 && Input.GetKeyDown(KeyCode.T))
        {
            if(!isCar)
                ConvertToCar();
            else
                ConvertToCharacter();
        }
    }
    /// <summary>
    /// Keeps the fly button shown while flying is allowed and not yet in progress. It hides the
    /// button once flight starts or is no longer allowed.
    /// </summary>
    IEnumerator keepFlyBtnOn()
    {
        flyBtn.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        while(Fly.canfly && !Fly.isflying){
            yield return new WaitForSeconds(0.2f);
        }
        flyBtn.SetActive(false);
    }

    void LevelComplete()
    {
        // Random.Range with ints excludes the upper bound, so num is 0 or 1 (a 50% chance). Since
        // rate starts at 0 and must be ≤ 5, the rate box can appear at most six times.
        int num = Random.Range(0, 2);
        int rate = PlayerPrefs.GetInt("rate", 0);
        if (num == 1 &&  rate<=5){
        RateUsBox.SetActive(true);
            rate++;
            PlayerPrefs.SetInt("rate", rate);
            PlayerPrefs.Save();
        }
        if (SelectedMode == 1){
            StartCoroutine(DoLevelComplete(1));       
        }
        else{
        StartCoroutine(DoLevelComplete(0));
        }
    }

    public void GameOver()
    {
        // Setting this first stops the FixedUpdate timer before the coroutine's one-second wait.
        isgameover = true;
        if (timeUp) {
            timeupTip.SetActive(true);
        }else
            gameoverTip.SetActive(true);
        StartCoroutine(DoGameOver());
    }

    void CollectCoin(int score)
    {
        StartCoroutine(DoCollectCoins(score));
    }

    /// <summary>
    /// Adds one coin to the display every 0.1 s. For example, a score of 5 takes 0.5 s. It then
    /// adds the whole score to the stored balance read fresh, not to totalCoins.
    /// </summary>
    IEnumerator DoCollectCoins(int score)
    {
        for (int i = 0; i < score; i++)
        {
            yield return new WaitForSeconds(0.1f);
            totalCoins += 1;
            updateCoins();
        }
           
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins", 500) + score);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Pads to three digits: 7 shows "007", 42 shows "042", and 500 or more is shown as is.
    /// </summary>
    void updateCoins()
    {
        if (totalCoins <= 9)
            TotalCoinsText.text = "00" + totalCoins;
        else if (totalCoins <= 99)
            TotalCoinsText.text = "0" + totalCoins;
        else
            TotalCoinsText.text = "" + totalCoins;
    }

    IEnumerator DoGameOver()
    {
        TurnOffControls();
        // WaitForSeconds uses scaled time, so this pause comes before timeScale is set to 0 and
        // the box appears.
        yield return new WaitForSeconds(1);
        Time.timeScale = 0;
        GameOverBox.SetActive(true);
        totalCoins = PlayerPrefs.GetInt("coins", 500);
    }

    /// <summary>
    /// Removes every MonoBehaviour in the hierarchy, plus the root's collider, rigidbody and
    /// animator, then the object itself, before a scene change. Destroy is deferred to the end of
    /// the frame.
    /// </summary>
    void DestroyPlayerComponents(GameObject target)
    {
        if (!target)
            return;
        // Delete scripts
        MonoBehaviour[] scripts = target.GetComponentsInChildren<MonoBehaviour>();
        for (int i = 0; i < scripts.Length; i++)
        {
            Destroy(scripts[i]);
        }
        // Delete collider
        Collider col = target.GetComponent<Collider>();
        if (col != null)
        {
            Destroy(col);
        }
        // Delete rigidbody
        Rigidbody rig = target.GetComponent<Rigidbody>();
        if (rig != null)
        {
            Destroy(rig);
        }
        // Delete animator
        Animator anim = target.GetComponent<Animator>();
        if (anim != null)
        {
            Destroy(anim);

        }
        Destroy(target.gameObject);

    }
    /// <summary>
    /// Setting levelComplete before the first yield stops FixedUpdate from calling this again.
    /// </summary>
    IEnumerator DoLevelComplete(int modeType = 0)
    {
        levelComplete = true;      
        TurnOffControls();
        totalCoins = PlayerPrefs.GetInt("coins", 500);
        // Unlocks the next level only if this is the highest reached. For example, LevelId 2 with
        // uLevels 3 stores 4, and a stored value that is already higher is kept.
        if(modeType!= 1)
            if ((LevelId + 1 )>= PlayerPrefs.GetInt("uLevels", 1))
            {
                PlayerPrefs.SetInt("uLevels", LevelId + 2);
            }
        int coins = PlayerPrefs.GetInt("coins", 500);
        int reward;

        if(modeType!= 1)
          reward = levels[LevelId].GetComponent<LevelProperties>().levelReward;
        else
        reward = FreeMode.GetComponent<LevelProperties>().levelReward;
        // The reward goes straight to storage; totalCoins holds the balance read before it was
        // added.
        PlayerPrefs.SetInt("coins", coins + reward);
        RewardText.text = "" + reward;
        // timeScale stays 1 through the star reveal below, because these waits need scaled time to
        // advance.
        yield return new WaitForSeconds(1.5f);
        Time.timeScale = 1;
        if(modeType!=1){
        if ((LevelId + 1 )>= levels.Length)
        {
            GameCompleteBox.SetActive(true);
        }
        else
        {
            LevelCompleteBox.SetActive(true);
        }
        }else
        GameCompleteBox.SetActive(true);

        // For example, 25% left gives 3 stars, 15% gives 2 and 10% gives 1. Free mode always gives
        // 3.
        int starsvalue = 0;
        if (percentage >= 20)
            starsvalue = 3;
        else if (percentage > 10)
            starsvalue = 2;
        else
            starsvalue = 1;

        if(SelectedMode == 1){
             starsvalue = 3;
        }
        else{
        // Stores the level's best result only, so a replay with fewer stars never lowers it.
        int oldvalue = PlayerPrefs.GetInt("levelStars" + LevelId, 0);
        if (starsvalue > oldvalue) {
            PlayerPrefs.SetInt("levelStars" + LevelId, starsvalue);
            PlayerPrefs.Save();
        }
        }
        for (int i = 0; i < starsvalue; i++)
        {

            yield return new WaitForSeconds(0.5f);
            Stars[i].SetActive(true);
        }

        // Freezes the scene once the last star is shown.
        Time.timeScale = 0;

    }

    /// <summary>
    /// Waits the level's waitTime, then fades in gameplay. The timer starts one second after the
    /// fade begins.
    /// </summary>
    IEnumerator ShowStartCam(float _t)
    {
        Time.timeScale = 1;
        yield return new WaitForSeconds(_t);
        CarControls.SetActive(false);
        StartCoroutine(FadeScreen(0));
       // GameObject.Find only finds active objects, so CamPoint is hidden only if one is active.
       GameObject CAMPOINT= GameObject.Find("CamPoint");
        if(CAMPOINT!=null)
        CAMPOINT.SetActive(false);
        yield return new WaitForSeconds(1f);

        timeStart = true;
    }

    public void ConvertToCharacter()
    {
        Time.fixedDeltaTime = 0.04f;
        
        StartCoroutine(FadeScreen(2));
         isCar = false;
    }

    public void ConvertToCar()
    {
        Time.fixedDeltaTime = 0.02f;
        
        StartCoroutine(FadeScreen(1));
        isCar = true;
    }

    /// <summary>
    /// value selects the swap done at full black: 0 for the first reveal, 1 for foot to car and 2
    /// for car to foot. Raycasts are blocked for the whole fade.
    /// </summary>
    IEnumerator FadeScreen(int value)
    {
        _FadeCanvas.GetComponent<CanvasGroup>().blocksRaycasts = true;
        float alpha = 0;
        // Alpha rises by 2 × fixedDeltaTime per fixed step, so the duration depends on the step
        // size. At 0.04 s it takes 13 steps (0.08 each), and at 0.02 s about 25 steps.
        while (alpha < 1f)
        {
            alpha += 2f * Time.fixedDeltaTime;
            _FadeCanvas.GetComponent<CanvasGroup>().alpha = alpha;
            yield return new WaitForFixedUpdate();
        }

        if (value == 1) {
            // Places the car 10 units above the character with only its yaw, then swaps the active
            // objects, tracking targets, canvases and cameras.
            Player_Cars[chrId].transform.position = Player_Characters[chrId].transform.position + Vector3.up*10;
            Player_Cars[chrId].transform.rotation = Quaternion.Euler(0, Player_Characters[chrId].transform.rotation.eulerAngles.y, 0);
            Player_Characters[chrId].SetActive (false);
            Player_Cars[chrId].SetActive(true);
            CarControls.SetActive(true);
            _compass.GetComponent<Compass>().Player = Player_Cars[chrId].transform;
            miniMap.GetComponent<bl_MiniMap>().SetTarget(Player_Cars[chrId]);
            _RCC_Canvas.SetActive(true);
            ActivateCanvas(_RCC_Canvas);
            DeActivateCanvas(_InvectorCanvas);
            _InvectorCam.SetActive(false);
            _RccCam.SetActive(true);
        }
        if (value == 2)
        {
            // Mirrors the car swap: the character appears 10 units above the car with the car's
            // yaw.
            Player_Characters[chrId].transform.position = Player_Cars[chrId].transform.position + Vector3.up * 10;
            Player_Characters[chrId].transform.rotation = Quaternion.Euler(0, Player_Cars[chrId].transform.rotation.eulerAngles.y, 0);
            Player_Characters[chrId].SetActive(true);
            Player_Cars[chrId].SetActive(false);
            _compass.GetComponent<Compass>().Player = Player_Characters[chrId].transform;
            miniMap.GetComponent<bl_MiniMap>().SetTarget(Player_Characters[chrId]);
            CarControls.SetActive(false);
            _RCC_Canvas.SetActive(false);
            DeActivateCanvas(_RCC_Canvas);
            ActivateCanvas(_InvectorCanvas);
            _InvectorCam.SetActive(true);
            _RccCam.SetActive(false);
        }
        if (value == 0)
        {
            _StartCam.SetActive(false);
            _InvectorCam.SetActive(true);
            _InvectorCam.GetComponent<AudioListener>().enabled = true;
            ActivateCanvas(_GamePlayCanvas);
            ActivateCanvas(_InvectorCanvas);
            miniMap.GetComponent<bl_MiniMap>().m_Canvas.GetComponent<CanvasGroup>().alpha = 1;
            OtherControls.SetActive(true);
        }
        yield return new WaitForSeconds(0.1f);
        // This always targets the on-foot character's ShootManager, even after a swap to the car.
        Player_Characters[chrId].GetComponent<ShootManager>().isFiringMissile = false;
        while (alpha > 0)
        {
            alpha -= 2f * Time.fixedDeltaTime;
            _FadeCanvas.GetComponent<CanvasGroup>().alpha = alpha;
            yield return new WaitForFixedUpdate();
        }
        _FadeCanvas.GetComponent<CanvasGroup>().blocksRaycasts = false;
        // After the first reveal only, camera state 2 gets its wide range (x ±359, y −20 to 50),
        // 1.5 s after the fade ends.
        if (value == 0)
        {
            // only first time
            yield return new WaitForSeconds(1.5f);
            vcamSettings.tpCameraStates[2].xMinLimit = -359;
            vcamSettings.tpCameraStates[2].xMaxLimit =  359;
            vcamSettings.tpCameraStates[2].yMinLimit =  -20;
            vcamSettings.tpCameraStates[2].yMaxLimit =   50;
        }
        yield return null;
    }

    public void ShootGun()
    {
        ShootManager.ShootNow = true;
    }

    /// <summary>
    /// Fires from whichever form isCar marks as active.
    /// </summary>
    public void ShootMissile()
    {
        if (isCar) {
            Player_Cars[chrId].GetComponent<ShootManager>().ShootMissile();
        }
        else {
            Player_Characters[chrId].GetComponent<ShootManager>().ShootMissile();
        }
    }

    /// <summary>
    /// Counts the enemies in the current level whose isdead is false; StartGame and FixedUpdate
    /// call it only outside free mode.
    /// </summary>
    int UpdateEnemies()
    {
        int count = 0;
        Enemy[] E = levels[LevelId].GetComponent<LevelProperties>().Enemies;
        foreach (Enemy EE in E){
            if(!EE.isdead){
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Hides both control canvases through their CanvasGroups while leaving the objects active.
    /// </summary>
    void TurnOffControls()
    {
        DeActivateCanvas(_RCC_Canvas);
        DeActivateCanvas(_InvectorCanvas);
    }
    /// <summary>
    /// Resets timeScale so the loading screen runs, removes the player, and loads scene 4 with the
    /// same LevelId.
    /// </summary>
    public void Restart()
    {
        AdsManager.ShowCB = true;
        Time.timeScale = 1;
        DestroyPlayerComponents(Player_Characters[chrId]);
        loading.GetComponent<LoadingScreen>().sceneToLoad = 4;
        loading.SetActive(true);
    }
    public void LikeUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }


    public void Next()
    {
        AdsManager.ShowCB = true;

        Time.timeScale = 1;
        DestroyPlayerComponents(Player_Characters[chrId]);
        // LevelId stops rising at 49; the scene is then reloaded with the new value.
        if (LevelId < 49)
        {
            LevelId++;
        }
        loading.GetComponent<LoadingScreen>().sceneToLoad = 4;
        loading.SetActive(true);
    }

    /// <summary>
    /// Sets AdsManager.ShowUnity and loads scene 1 rather than scene 4.
    /// </summary>
    public void Home()
    {
        AdsManager.ShowUnity = true;
        Time.timeScale = 1;
        DestroyPlayerComponents(Player_Characters[chrId]);
        loading.GetComponent<LoadingScreen>().sceneToLoad = 1;
        loading.SetActive(true);
    }

    public void Pause()
    {
        Time.timeScale = 0;
        PauseBox.SetActive(true);
        // Copies the stored balance into SkiddyGameManager's static totalCoins.
        SkiddyGameManager.totalCoins = PlayerPrefs.GetInt("coins", 500);
    }

    public void Resume()
    {
        PauseBox.SetActive(false);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Switches the character to the fly camera, which follows it, calls TakeOff on its Fly
    /// component, and swaps the fly button for the land button.
    /// </summary>
    public void OnFlyBtnClicked()
    {
        flyControls.SetActive(true);
        _FlyCam.SetActive(true);
        flyVcam.m_Follow = Player_Characters[chrId].transform;
        flyVcam.m_LookAt = Player_Characters[chrId].transform;

        _InvectorCam.SetActive(false);
        Player_Characters[chrId].GetComponent<Fly>().TakeOff();
        DeActivateCanvas(_InvectorCanvas);
        flyBtn.SetActive(false);
        LandBtn.SetActive(true);
    }

    /// <summary>
    /// Reverses OnFlyBtnClicked: back to the third-person camera and canvas, then calls Land.
    /// </summary>
    public void LandNow()
    {
        _InvectorCam.SetActive(true);
        _FlyCam.SetActive(false);
        Player_Characters[chrId].GetComponent<Fly>().Land();
        ActivateCanvas(_InvectorCanvas);
        flyControls.SetActive(false);
        ActivateCanvas(_InvectorCanvas);
        LandBtn.SetActive(false);
    }

    /// <summary>
    /// Shows a panel through its CanvasGroup (alpha, interaction and raycasts) without changing
    /// whether the GameObject is active.
    /// </summary>
    void ActivateCanvas(GameObject _g)
    {
        _g.GetComponent<CanvasGroup>().alpha = 1;
        _g.GetComponent<CanvasGroup>().interactable = true;
        _g.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }
    void DeActivateCanvas(GameObject _g)
    {
        _g.GetComponent<CanvasGroup>().alpha = 0;
        _g.GetComponent<CanvasGroup>().interactable = false;
        _g.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    /// <summary>
    /// The pressed and released handlers are pairs, so the Fly flags hold only while a button is
    /// down.
    /// </summary>
    public void FlyMoveUpPressed()
    {
        Player_Characters[chrId].GetComponent<Fly>().moveup = true;
    }
    public void FlyMoveUpReleased()
    {
        Player_Characters[chrId].GetComponent<Fly>().moveup = false;
    }
    public void FlyMoveDownPressed()
    {
        Player_Characters[chrId].GetComponent<Fly>().movedown = true;
    }
    public void FlyMoveDownReleased()
    {
        Player_Characters[chrId].GetComponent<Fly>().movedown = false;
    }

}
