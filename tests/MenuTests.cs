/*
 * Drives the menu scenes through a scripted engine and checks their state. Each test loads a scene
 * index with Engine.Load, grabs components with Find, then advances simulated time or presses UI
 * with Do commands such as "wait 0.9" or "click Type.Method". It then asserts on object state,
 * PlayerPrefs, Engine.scene and the Log. PlayerPrefs values set before Engine.Load seed what the
 * scene reads when it starts. Static PlayerManager fields carry the chosen car, mode and level
 * across scene loads.
 */
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashWaitsThenShowsItsBarAndLoadsTheMainMenu()
    {
        // Waits add up, so the bar is checked hidden at 0.9 s and shown by 1.2 s, and the scene
        // switch must be done by 1.7 s.
        Engine.Load(0);
        var bar = Find<Splash>().sliderBar;
        Do("wait 0.9");
        Assert.False(bar.gameObject.activeSelf);
        Do("wait 0.3");
        Assert.True(bar.gameObject.activeSelf);
        // The range leaves out both ends, so the bar must be mid-fill rather than just shown at
        // zero or already full.
        Assert.InRange(bar.value, 0.1f, 0.99f);
        Do("wait 0.5");
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void LoadingScreenFillsItsBarThenLoadsTheSceneSetBeforeItOpens()
    {
        Engine.Load(1);
        var loading = Find<MainMenu>().Loading.GetComponent<LoadingScreen>();
        // The target is set before activation, since activating the screen starts the load; the
        // bar is mid-fill at 0.3 s and scene 3 is current by 0.5 s.
        loading.sceneToLoad = 3;
        loading.gameObject.SetActive(true);
        Do("wait 0.3");
        Assert.InRange(loading.sliderBar.value, 0.1f, 0.99f);
        Do("wait 0.2");
        Assert.Equal(3, Engine.scene);
    }

    [Fact]
    public void MusicLivesOnFollowsEachMainCameraAndACopyGoes()
    {
        Engine.Load(0);
        var m = Find<music>();
        // Each loader takes it off the outgoing scene's camera before it loads.
        Do("wait 1.1");
        // A null parent while the scene is still 0 shows the detach comes before the switch.
        Assert.True(Engine.scene == 0 && m.transform.parent == null);
        Do("wait 1");
        Assert.Same(m, Find<music>());
        // The same object, not a fresh copy, is re-parented onto the new scene's tagged main
        // camera.
        Assert.Same(GameObject.FindGameObjectWithTag("MainCamera").transform, m.transform.parent);
        Do("click MainMenu.Play", "wait 0.2");
        Assert.True(Engine.scene == 1 && m.transform.parent == null);
        // Scene 4 is loaded directly, with no loader, and the music stays unparented.
        Engine.Load(4);
        Assert.Null(m.transform.parent);
        Engine.Load(0);
        // Scene 0 spawns another music object, and Assert.Single fails unless only the first one
        // survives.
        Assert.Same(m, Assert.Single(Object.FindObjectsOfType<music>()));
    }

    [Fact]
    public void MainMenuShowsTheLastCarAndCoinsThenPlaysAndOpensTheStore()
    {
        PlayerPrefs.SetInt("lastSelectedCar", 1);
        Engine.Load(1);
        Do("wait 0.1", "click MainMenu.Play", "wait 0.2", "click MainMenu.MoreGames", "click MainMenu.LikeUs");
        var mm = Find<MainMenu>();
        // With car index 1 stored before load, only the second of the two car objects is active.
        Assert.Equal(new[] { false, true }, mm.Cars.Select(c => c.activeSelf));
        Assert.Equal("500", mm.Tcoins.text);
        Assert.Same(mm.BtnClickSFX, mm.GetComponent<AudioSource>().played);
        Assert.True(mm.Loading.activeSelf);
        // Play routes through the loading screen aimed at scene 2 rather than loading directly.
        Assert.Equal(2, mm.Loading.GetComponent<LoadingScreen>().sceneToLoad);
        Assert.Contains("open https://play.google.com/store/apps/dev?id=", Log.ToString());
        // The second store page check needs the app identifier appended.
        Assert.Contains("open https://play.google.com/store/apps/details?id=" + Application.identifier, Log.ToString());
    }

    [Fact]
    public void PanelsSwapWithTheirTriggersAndCameraPriorities()
    {
        PlayerPrefs.SetInt("coins", 7);
        Engine.Load(1);
        var pm = Find<PanelManager>();
        var cam2 = pm.cam2.GetComponent<CinemachineVirtualCamera>();
        Do("wait 0.1", "click PanelManager.OpenSelectionFromMenu", "wait 0.7");
        // Seven stored coins are shown padded to three digits.
        Assert.Equal("007", pm.TotalCoinsText.text);
        Assert.Equal(12, cam2.Priority);
        Assert.Equal(true, pm.mainMenu.GetComponent<Animator>().parameters["OUT"]);
        Assert.True(pm.selectionMenu.activeSelf && !pm.mainMenu.activeSelf);
        Do("click PanelManager.OpenLevelSelectionFromSelection", "wait 0.7");
        // Priorities of 12 against 8 decide which virtual camera is live.
        Assert.Equal((8, 12), (cam2.Priority, pm.cam3.GetComponent<CinemachineVirtualCamera>().Priority));
        Assert.True(pm.levelSelectionMenu.activeSelf && !pm.selectionMenu.activeSelf);
        Do("click PanelManager.OpenSelectionFromLevelSelection", "wait 0.7");
        Assert.Equal((12, 8), (cam2.Priority, pm.cam3.GetComponent<CinemachineVirtualCamera>().Priority));
        Do("click PanelManager.OpenmenuFromSelection", "wait 0.7");
        // Returning to the menu lowers both cameras to 8.
        Assert.Equal((8, 8), (cam2.Priority, pm.cam3.GetComponent<CinemachineVirtualCamera>().Priority));
        Assert.True(pm.mainMenu.activeSelf && !pm.selectionMenu.activeSelf && !pm.levelSelectionMenu.activeSelf);
        Assert.Equal(true, pm.mainMenu.GetComponent<Animator>().parameters["IN"]);
    }

    [Fact]
    public void ShopBrowsesRoundBuysSelectsAndGoesBack()
    {
        Engine.Load(2);
        var sm = Find<SelectionManager>();
        Do("wait 0.1", "click SelectionManager.PreCar");
        // Stepping back lands on the car at index 1, which is locked and priced at 400.
        Assert.Equal(("Storm", "$ 400"), (sm.CarName.text, sm.Price.text));
        Assert.True(sm.buybtn.activeSelf && !sm.selectbtn.activeSelf);
        Assert.Equal(12, sm.VCams[1].GetComponent<CinemachineVirtualCamera>().Priority);
        Do("click SelectionManager.Buy");
        Assert.True(sm.confirmD.activeSelf);
        Do("click SelectionManager.YesConfirm");
        // 100 coins are left after the 400 price, and u1 set to 1 records car 1 as bought.
        Assert.Equal((100, 1), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("u1")));
        Assert.False(sm.Cars[1].GetComponent<CarsProperties>().Locked);
        Do("click SelectionManager.Unlockedoks", "click SelectionManager.Buy");
        // A second Buy with 100 coins left opens the no-cash dialog.
        Assert.True(sm.nocashD.activeSelf);
        Do("click SelectionManager.NoCashOk", "click SelectionManager.NextCar");
        Assert.Equal("Blaze", sm.CarName.text);
        Do("click SelectionManager.NextCar", "click SelectionManager.OnSelectCar", "wait 0.5");
        // Selecting saves the car index, sets PlayerManager.chrId and opens scene 3.
        Assert.Equal((1, 1, 3), (PlayerPrefs.GetInt("lastSelectedCar"), PlayerManager.chrId, Engine.scene));
        // Back from level select returns to the shop, and the shop's back returns to scene 1.
        Do("click LevelManager.back", "wait 0.5", "click SelectionManager.BackBtn", "wait 0.5");
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void LevelSelectShowsProgressLocksAndStarsThenLoadsTheChosenLevel()
    {
        PlayerPrefs.SetInt("levelStars0", 2);
        Engine.Load(3);
        var lm = Find<LevelManager>();
        Do("wait 0.1", "press FreeModeBtn", "click LevelManager.GotoLevels", "wait 0.5");
        // Free mode is locked here, so pressing it leaves the mode at 0 and the scene at 3.
        Assert.Equal(("0/ 15", 0, 3), (lm.LevelsText.text, PlayerManager.SelectedMode, Engine.scene));
        Assert.True(lm._freemodeLock.activeSelf && !lm._freeMode.GetComponent<Button>().interactable);
        var levels = Object.FindObjectsOfType<Level>();
        Assert.Equal(new[] { true, true, false }, levels[0].Stars.Select(s => s.activeSelf));
        Assert.True(levels[1].Locked && levels[1].xLock.activeSelf && !levels[1].GetComponent<Button>().enabled);
        // Level 2 is locked, so pressing it hides the next button.
        Do("press LevelBtn2");
        Assert.False(lm.nextbtn.activeSelf);
        Do("press LevelBtn1", "click LevelManager.next", "wait 0.5");
        // Choosing level 1 stores LevelId 0, which is zero-based.
        Assert.Equal((0, 0, 4), (PlayerManager.LevelId, PlayerManager.SelectedMode, Engine.scene));
    }

    [Fact]
    public void FreeModeOpensAfterFiveLevelsAndLoadsGameplayInModeOne()
    {
        PlayerPrefs.SetInt("uLevels", 6);
        Engine.Load(3);
        var lm = Find<LevelManager>();
        Do("wait 0.1");
        // A stored uLevels of 6 shows as 5 completed, which is enough to unlock free mode.
        Assert.Equal("5/ 15", lm.LevelsText.text);
        Assert.True(lm._freeMode.GetComponent<Button>().interactable && !lm._freemodeLock.activeSelf);
        Do("press FreeModeBtn", "wait 0.5");
        Assert.Equal((1, 4), (PlayerManager.SelectedMode, Engine.scene));
    }

    [Fact]
    public void RandomTipShowsOneOfItsTips()
    {
        Engine.Load(1);
        Do("wait 0.1");
        var tips = Find<RandomTips>();
        // Whichever tip is picked, the shown text must be one of the tips array.
        Assert.Contains(tips.t.text, tips.tips);
    }

    [Fact]
    public void DropdownChangeSetsTheSkybox()
    {
        Engine.Load(1);
        Do("click Dropdown.set_value 1");
        // Dropdown value 1 selects Skyboxes[1] as the render skybox.
        Assert.Same(Find<SkyboxChanger>().Skyboxes[1], RenderSettings.skybox);
    }
}
