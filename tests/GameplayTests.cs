/*
 * Plays the shooter scene, build index 4, from the objective box through the intro, countdown,
 * completion, time-out and free mode. It also covers pause and scene buttons, hero and vehicle
 * swapping, and flight. The progress checks read PlayerPrefs keys coins, uLevels and levelStarsN.
 * The figures assume a 500-coin start, so a 100 reward shows as 600. Static fields such as
 * PlayerManager.LevelId, chrId and SelectedMode are set before loading to pick the level,
 * character and mode.
 */
using System.Linq;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using Xunit;

public class GameplayTests : GameTest
{
    [Fact]
    public void LevelWaitsBehindTheObjectiveBoxThenRunsTheIntroAndTheCountdown()
    {
        PlayerManager.LevelId = PlayerManager.chrId = 1;
        Engine.Load(4);
        Do("wait 0.1");
        var pm = Find<PlayerManager>();
        var hero = pm.Player_Characters[1];
        Assert.True(pm.levels[1].activeSelf && !pm.levels[0].activeSelf && hero.activeSelf && !pm.Player_Characters[0].activeSelf);
        Assert.InRange(hero.transform.position.y, 1.9f, 2);
        Assert.True(pm.ObjectiveBox.activeSelf);
        // Until StartGame is clicked the game is frozen with timeScale 0 behind the objective box.
        // The level label counts from one.
        Assert.Equal((0f, "LEVEL 2"), (Time.timeScale, pm.LevelText.text));
        Do("click PlayerManager.StartGame", "wait 3");
        Assert.True(!pm._StartCam.activeSelf && pm._InvectorCam.activeSelf && !pm.ObjectiveBox.activeSelf);
        Assert.Equal(1, pm._InvectorCanvas.GetComponent<CanvasGroup>().alpha);
        Assert.InRange(pm.fuelSlider.value, 58, 59.99f);
    }

    [Fact]
    public void KillingEveryEnemyEndsTheLevelWithRewardUnlockAndStars()
    {
        var pm = Play();
        // "Ememies" is asserted exactly as the scene writes it, so the expected text must change
        // along with any change to that label.
        Assert.Equal("Ememies: 2", pm.KillsCounter.text);
        Kill(Enemies(pm)[0]);
        Do("wait 1");
        Assert.Equal("Ememies: 1", pm.KillsCounter.text);
        Kill(Enemies(pm)[1]);
        Do("wait 4");
        Assert.Equal((600, 2, 3), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("uLevels"), PlayerPrefs.GetInt("levelStars0")));
        Assert.True(pm.LevelCompleteBox.activeSelf && !pm.GameCompleteBox.activeSelf && pm.Stars[2].activeSelf);
        Assert.Equal("100", pm.RewardText.text);
        Assert.Equal(PlayerPrefs.GetInt("rate") == 1, pm.RateUsBox.activeSelf);
    }

    [Fact]
    public void LastLevelCompletesTheGameKeepsTheBestStarsAndNeverLowersUnlocks()
    {
        PlayerPrefs.SetInt("uLevels", 5);
        PlayerPrefs.SetInt("levelStars1", 3);
        PlayerManager.LevelId = 1;
        Engine.Load(4);
        var pm = Find<PlayerManager>();
        pm.levels[1].GetComponent<LevelProperties>().levelTime = 10;
        Do("wait 0.1", "click PlayerManager.StartGame", "wait 3");
        while (pm.fuelSlider.value > 1.9f) Engine.Step();
        foreach (var e in Enemies(pm, 1)) Kill(e);
        Do("wait 4");
        Assert.True(pm.GameCompleteBox.activeSelf && pm.Stars[1].activeSelf && !pm.Stars[2].activeSelf);
        // uLevels stays 5 because finishing level 1 never lowers a higher unlock. levelStars1
        // keeps its stored 3 although this run earned 2.
        Assert.Equal((5, 3), (PlayerPrefs.GetInt("uLevels"), PlayerPrefs.GetInt("levelStars1")));
    }

    [Fact]
    public void TimeOutShowsTheTimeUpTipAndTheGameOverBox()
    {
        Engine.Load(4);
        var pm = Find<PlayerManager>();
        pm.levels[0].GetComponent<LevelProperties>().levelTime = 2;
        Do("wait 0.1", "click PlayerManager.StartGame", "wait 6");
        Assert.True(pm.timeup.activeSelf && pm.timeupTip.activeSelf && pm.GameOverBox.activeSelf);
        // After a time-out the game stays frozen with timeScale 0.
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void FreeModeKeepsFiveEnemiesCountsKillsAndEndsAtTimeOut()
    {
        PlayerManager.SelectedMode = 1;
        Engine.Load(4);
        var pm = Find<PlayerManager>();
        pm.FreeMode.GetComponent<LevelProperties>().levelTime = 8;
        Do("wait 0.1", "click PlayerManager.StartGame", "wait 4");
        Assert.Equal("FREE MODE", pm.LevelText.text);
        Assert.Equal(5, Object.FindObjectsOfType<Enemy>().Count(e => !e.isdead));
        Kill(Find<Enemy>());
        Do("wait 1");
        Assert.Equal("Kills: 1", pm.KillsCounter.text);
        // Free mode refills after a kill, keeping five living enemies, and its counter reads
        // "Kills" rather than enemies left.
        Assert.Equal(5, Object.FindObjectsOfType<Enemy>().Count(e => !e.isdead));
        Do("wait 10");
        Assert.True(pm.GameCompleteBox.activeSelf && pm.Stars[2].activeSelf);
        // A timed-out free mode counts as game complete with 3 stars, and coins go from 500 to
        // 700.
        Assert.Equal(700, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void PauseResumeLikeUsRestartNextAndHome()
    {
        var pm = Play();
        Do("click PlayerManager.Pause");
        Assert.True(Time.timeScale == 0 && pm.PauseBox.activeSelf);
        Do("click PlayerManager.Resume", "click PlayerManager.LikeUs");
        Assert.True(Time.timeScale == 1 && !pm.PauseBox.activeSelf);
        Assert.Contains("open https://play.google.com/store/apps/details?id=", Log.ToString());
        Do("click PlayerManager.Restart", "wait 1");
        // Restart reloads scene 4 with a new manager and leaves LevelId at 0. Next then raises it
        // to 1, and Home goes to scene 1.
        Assert.True(Engine.scene == 4 && Find<PlayerManager>() != pm && PlayerManager.LevelId == 0);
        Do("click PlayerManager.Next", "wait 1");
        Assert.True(Engine.scene == 4 && PlayerManager.LevelId == 1);
        Do("click PlayerManager.Home", "wait 1");
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void KeyTSwapsHeroAndVehicleWithTheirCamerasCanvasesAndStep()
    {
        var pm = Play();
        GameObject hero = pm.Player_Characters[0], car = pm.Player_Cars[0];
        Do("key T", "wait 1");
        Assert.True(!hero.activeSelf && car.activeSelf && pm._RccCam.activeSelf && !pm._InvectorCam.activeSelf);
        // Swapping to the car places it 5 to 10 above the hero. The compass, minimap and canvas
        // alphas all follow the active body.
        Assert.InRange(car.transform.position.y - hero.transform.position.y, 5, 10);
        Assert.Same(car.transform, Find<Compass>().Player);
        Assert.Same(car, Find<bl_MiniMap>().Target);
        Assert.Equal((1f, 0f), (pm._RCC_Canvas.GetComponent<CanvasGroup>().alpha, pm._InvectorCanvas.GetComponent<CanvasGroup>().alpha));
        Assert.Equal(0.02f, Time.fixedDeltaTime);
        Do("key T", "wait 1");
        Assert.True(hero.activeSelf && !car.activeSelf && pm._InvectorCam.activeSelf);
        Assert.Same(hero.transform, Find<Compass>().Player);
        // The fixed step is 0.02 while in the car and 0.04 on foot, so the swap must reset it each
        // way.
        Assert.Equal(0.04f, Time.fixedDeltaTime);
    }

    [Fact]
    public void JumpOffersFlightThenTakeOffFlyClimbToTheCeilingAndLand()
    {
        var pm = Play();
        var hero = pm.Player_Characters[0];
        var fly = hero.GetComponent<Fly>();
        Do("click vThirdPersonController.Jump", "wait 0.1");
        Assert.True(pm.flyBtn.activeSelf);
        Do("click PlayerManager.OnFlyBtnClicked", "axis FlyVertical 1", "click PlayerManager.FlyMoveUpPressed", "wait 1");
        Assert.Same(fly.flyControl, hero.GetComponent<Animator>().runtimeAnimatorController);
        Assert.True(fly.FlyParticles[0].activeSelf && pm.LandBtn.activeSelf && pm._FlyCam.activeSelf && !pm.flyBtn.activeSelf);
        Assert.True(hero.transform.position.z > 5 && hero.transform.position.y > 2);
        Do("wait 10");
        // Holding the up input for 10 more seconds must stop the climb between 25 and 31 in
        // height.
        Assert.InRange(hero.transform.position.y, 25, 31);
        Do("click PlayerManager.LandNow");
        Assert.Same(fly.vControl, hero.GetComponent<Animator>().runtimeAnimatorController);
        Assert.True(!fly.FlyParticles[0].activeSelf && hero.GetComponent<vThirdPersonController>().enabled && pm._InvectorCam.activeSelf);
    }

    [Fact]
    public void CollectedCoinsCountUpOneByOneThenAreSaved()
    {
        PlayerPrefs.SetInt("coins", 8);
        var pm = Play();
        Do("click PlayerManager.CollectCoin 3", "wait 0.15");
        Assert.Equal(("009", 8), (pm.TotalCoinsText.text, PlayerPrefs.GetInt("coins")));
        Do("wait 0.3");
        Assert.Equal(("011", 11), (pm.TotalCoinsText.text, PlayerPrefs.GetInt("coins")));
        Do("click PlayerManager.CollectCoin 3", "click PlayerManager.LevelComplete", "wait 1");
        // 11 + 3 collected = 14, plus the 100 reward, gives 114.
        Assert.Equal(114, PlayerPrefs.GetInt("coins"));
    }
}
