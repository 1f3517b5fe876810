/*
 * Drives the two car-driving scenes through the engine clock and simulated clicks: build index 5
 * with SkiddyGameManager and index 6 with GamePlayManager. The tests check the countdown and fuel
 * slider, coins counted up and saved to PlayerPrefs, star ratings kept at their best, time-out
 * screens, and the scene each of Restart, Next and Home leads to. The coin figures fit a starting
 * balance of 500, as the 502 after collecting two shows.
 */
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CarLevelTests : GameTest
{
    static SkiddyGameManager Skiddy()
    {
        Engine.Load(5);
        return Find<SkiddyGameManager>();
    }

    [Fact]
    public void CarLevelStartsCountsDownAndRewardsACompletedLevel()
    {
        SkiddyGameManager.LevelId = 1;
        var m = Skiddy();
        var car = m.cars[0];
        Do("wait 0.5");
        Assert.True(m.levels[1].activeSelf && car.activeSelf && car.GetComponent<RCC_CarControllerV3>().canControl && m.FollowCam.activeSelf);
        // LevelId 1 is shown as "LEVEL 2" because the label counts from one.
        Assert.Equal(("LEVEL 2", "GO"), (m.LevelText.text, m.StartText.text));
        Assert.InRange(m.fuelSlider.value, 29, 29.6f);
        Do("wait 1", "click SkiddyGameManager.LevelComplete", "wait 6");
        Assert.True(car.GetComponent<PlayerCar>().enabled && m.PausebBtn.activeSelf);
        // 605 is the 500 start plus the 105 reward shown in RewardText. A completed LevelId 1
        // unlocks up to 3 and stores its stars under levelStars1.
        Assert.Equal((605, 3, 3), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("uLevels"), PlayerPrefs.GetInt("levelStars1")));
        Assert.Equal("105", m.RewardText.text);
        Assert.True(m.LevelCompleteBox.activeSelf && m.Stars[2].activeSelf && m.cineCam.activeSelf && !m.FollowCam.activeSelf);
        var finish = GameObject.FindGameObjectWithTag("LevelCompleteCollider").transform;
        Assert.Equal((finish, 12), (m.LevelCompleteCam.GetComponent<CinemachineVirtualCamera>().Follow, m.LevelCompleteCam.GetComponent<CinemachineVirtualCamera>().Priority));
        // Exactly one live transform must match a finish particle name and hang under the finish
        // collider, so the effect spawns once and is parented to the finish.
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => m.FinishParticles.Any(p => p.name == t.name) && t.parent == finish);
        Assert.True(car.GetComponent<AudioSource>().isPlaying && !car.GetComponent<RCC_CarControllerV3>().enabled && Find<music>() == null);
        // The short wait gives the requested scene load a frame to happen; Restart from a car
        // level leads to scene 2.
        Do("click SkiddyGameManager.Restart", "wait 0.02");
        Assert.Equal(2, Engine.scene);
    }

    [Fact]
    public void CarLevelTimesOutAndItsButtonsDoWhatTheySay()
    {
        var m = Skiddy();
        Do("wait 20.5");
        Assert.True(m.timeup.activeSelf && m.timeupTip.activeSelf && m.GameOverBox.activeSelf && !m.controlBtns.activeSelf);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "GameOverParty");
        Do("click SkiddyGameManager.Steering");
        Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.Equal(Color.white, m.steeringBtn.GetComponent<Outline>().effectColor);
        Do("click SkiddyGameManager.Touch");
        Assert.False(RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.Equal((Color.white, Color.black), (m.touchBtn.GetComponent<Outline>().effectColor, m.steeringBtn.GetComponent<Outline>().effectColor));
        Do("click SkiddyGameManager.Pause");
        Assert.True(Time.timeScale == 0 && m.PauseBox.activeSelf);
        Do("click SkiddyGameManager.Resume");
        Assert.True(Time.timeScale == 1 && !m.PauseBox.activeSelf && m.controlBtns.activeSelf);
        // Leaving through Home while paused must put timeScale back to 1, or the next scene would
        // start frozen.
        Do("click SkiddyGameManager.Pause", "click SkiddyGameManager.Home", "wait 0.02");
        Assert.Equal((1f, 1), (Time.timeScale, Engine.scene));
    }

    [Theory]
    [InlineData(10, 3)]
    [InlineData(14, 2)]
    [InlineData(16, 1)]
    public void CarLevelStarsByFuelLeftKeepTheBestAndNextStopsAt49(float seconds, int stars)
    {
        PlayerPrefs.SetInt("uLevels", 9);
        PlayerPrefs.SetInt("levelStars0", 2);
        var m = Skiddy();
        Do("wait " + seconds, "click SkiddyGameManager.LevelComplete", "wait 6");
        Assert.Equal(stars, m.Stars.Count(s => s.activeSelf));
        Assert.Equal((9, stars > 2 ? 3 : 2), (PlayerPrefs.GetInt("uLevels"), PlayerPrefs.GetInt("levelStars0")));
        SkiddyGameManager.LevelId = 49;
        // At LevelId 49 Next leaves the id at 49 rather than going past it, and loads scene 2.
        Do("click SkiddyGameManager.Next", "wait 0.02");
        Assert.Equal((49, 2), (SkiddyGameManager.LevelId, Engine.scene));
    }

    [Fact]
    public void CarCoinsCountUpOneByOneThenAreSaved()
    {
        PlayerPrefs.SetInt("coins", 98);
        var m = Skiddy();
        // After 0.15 s the label shows 099 while PlayerPrefs still holds 98, so the display counts
        // one coin at a time and saves only once the count is done. 98 + 3 = 101 is saved by 0.35
        // s.
        Do("click SkiddyGameManager.CollectCoin 3", "wait 0.15");
        Assert.Equal(("099", 98), (m.TotalCoinsText.text, PlayerPrefs.GetInt("coins")));
        Do("wait 0.2");
        Assert.Equal(("101", 101), (m.TotalCoinsText.text, PlayerPrefs.GetInt("coins")));
        Do("click SkiddyGameManager.CollectCoin 5", "click SkiddyGameManager.LevelComplete", "wait 1");
        // 101 + 5 collected = 106, plus a 100 reward for this level, gives 206.
        Assert.Equal(206, PlayerPrefs.GetInt("coins"));
    }

    static GamePlayManager Simple()
    {
        Engine.Load(6);
        return Find<GamePlayManager>();
    }

    [Fact]
    public void SimpleLevelCountsDownAndRewardsACompletedLevel()
    {
        var m = Simple();
        Do("click GamePlayManager.CollectCoin 2", "wait 0.3");
        Assert.Equal(("502", 502), (m.TotalCoinsText.text, PlayerPrefs.GetInt("coins")));
        Do("wait 13.7");
        Assert.Equal("LEVEL 1", m.LevelText.text);
        Assert.InRange(m.fuelSlider.value, 5.9f, 6.1f);
        // Coins are 502 + 3 = 505, plus the 100 reward, giving 605. About 6 fuel left earns 2
        // stars here, and levelStars0 and uLevels both become 2.
        Do("click GamePlayManager.CollectCoin 3", "click GamePlayManager.LevelComplete", "wait 5");
        Assert.Equal((605, 2, 2), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("uLevels"), PlayerPrefs.GetInt("levelStars0")));
        Assert.True(m.LevelCompleteBox.activeSelf && m.Stars[1].activeSelf && !m.Stars[2].activeSelf);
    }

    [Fact]
    public void SimpleLevelTimesOutIntoGameOver()
    {
        var m = Simple();
        Do("wait 20.5");
        // A car-level time-out shows the game-over box but not gameoverTip.
        Assert.True(m.timeup.activeSelf && m.timeupTip.activeSelf && m.GameOverBox.activeSelf && !m.gameoverTip.activeSelf);
    }
}
