using System;
using System.IO;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a reset engine and game statics, fresh prefs and the example's
/// scenes registered; it drives them with the example's own commands. It fails if a script threw.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter Log = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        Program.Register();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
        Console.SetOut(Log);
        music.instance = null;
        PlayerManager.LevelId = PlayerManager.chrId = PlayerManager.SelectedMode = PlayerManager.kills = 0;
        SkiddyGameManager.LevelId = GamePlayManager.LevelId = ShootManager.selectedgun = 0;
        ShootManager.ShootNow = ShootManager.ShootRpg = false;
        CrossPlatformInputManager.SetButtonUp("LB");
    }

    public void Dispose() => Assert.Equal(0, Engine.errors);

    protected static void Do(params string[] commands) { foreach (var c in commands) Program.Do(c); }
    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    /// <summary>Loads a scene that the test builds itself.</summary>
    protected static void Build(Action builder)
    {
        Engine.Register(9, builder);
        Engine.Load(9);
    }

    protected static Enemy[] Enemies(PlayerManager pm, int level = 0) => pm.levels[level].GetComponent<LevelProperties>().Enemies;
    protected static void Kill(Enemy e) => e.GetComponent<Invector.v_AIController>().currentHealth = 0;

    /// <summary>Scene 4 with the given level started and its intro over.</summary>
    protected static PlayerManager Play(int level = 0, int mode = 0)
    {
        PlayerManager.LevelId = level;
        PlayerManager.SelectedMode = mode;
        Engine.Load(4);
        Do("wait 0.1", "click PlayerManager.StartGame", "wait 3");
        return Find<PlayerManager>();
    }
}
