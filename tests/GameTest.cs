using System;
using System.IO;
using System.Linq;
using Assets.Sources;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game through the example's scenes and command runner, with a fresh
/// PlayerPrefs file and the signed-in player Alice. The engine stand-in's state is static.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter Output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string prefs = Path.GetTempFileName();

    static GameTest() => Scenes.Register();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
        Environment.SetEnvironmentVariable("PLAY_GAMES_USER", "Alice");
        Time.timeScale = 1;
        Engine.HasQuit = false;
        Input.horizontal = 0;
        Input.touches = new Touch[0];
        Localization.CurLanguage = Localization.LangType.en;
        Console.SetOut(Output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
        Assert.DoesNotContain("Error: System.", Output.ToString());
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Commands.Run(command);
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static bool Shown(string canvas) => Get<Canvas>(canvas).enabled;
    protected static GameObject[] Named(string prefix) => Engine.Live.Where(g => g.name.StartsWith(prefix) && g.name.EndsWith("(Clone)")).ToArray();
    protected static HeroC1L1 Hero => Get<HeroC1L1>("Hero");
    protected static Global Global => Get<Global>("Global");

    protected static void Menu()
    {
        Engine.Load("scene_mainMenu");
        Run("wait 0.1");
    }

    protected static void Survival()
    {
        Menu();
        Run("click Button_Play", "click Button_Survival", "wait 0.2");
    }

    /// <summary>Story mode, playing the chosen level from the levels menu.</summary>
    protected static void Story(int level)
    {
        Menu();
        Run("click Button_Play", "click Button_Story", "click Button_StoryStart", "wait 0.2", "click Button_Level" + level, "wait 0.2");
    }

    /// <summary>The hero sits down beside the box and stands up carrying it.</summary>
    protected static void TakeBox() => Run("contact Hero Box", "key S", "wait 1.2");
}
