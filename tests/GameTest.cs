using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new player with no saved data and runs the game through the start's
/// scenes and typed commands.
/// </summary>
public abstract class GameTest
{
    protected static GameZomSetting Setting => GameZomSetting.GetInstance();
    protected static PlayerConfiguration Config => Setting.playerConfiguration;
    protected static PlayerPropsManager Props => Get<PlayerPropsManager>("Player");

    protected GameTest()
    {
        Setting.reset();
        Setting.refreshGameSetting();
        typeof(LevelController).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Engine.quit = false;
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Starts on the map, as if the game had been loaded the given seconds ago.
    /// </summary>
    protected static void Open(float secondsSinceFirstLoad = 0)
    {
        GameZomSetting.firstLoadTime = Time.realtimeSinceStartup - secondsSinceFirstLoad;
        Program.Start();
    }

    /// <summary>
    /// Starts a mission from the map and lets it settle.
    /// </summary>
    protected static void Mission()
    {
        Open();
        Run("send GameEntry OnStartStory 2", "wait 1");
    }

    /// <summary>
    /// Leaves the map for the shop and comes back, so that the map starts again.
    /// </summary>
    protected static void Revisit()
    {
        Run("send GameEntry OnShop", "key Escape");
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static string Label(string name) => Get<TextMesh>(name).text;

    protected static bool Shown(string name) => GameObject.Find(name) != null;
}
