using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads levels, remembering each level it leaves so that backLastLevel() can return to it, and
/// hands transmitObject on to the next scene.
/// </summary>
public class LevelController
{
    private static LevelController instance;
    public static StaticMissionContent.Mission nextMission;
    public object transmitObject;
    private readonly Stack<string> lastLevels = new Stack<string>();

    public static LevelController GetInstance()
    {
        if (instance == null)
        {
            instance = new LevelController();
        }
        return instance;
    }

    public void loadLevel(string name)
    {
        lastLevels.Push(Application.loadedLevelName);
        Application.LoadLevel(name);
    }

    public void loadLevelAsync(string name)
    {
        lastLevels.Push(Application.loadedLevelName);
        Application.LoadLevelAsync(name);
    }

    /// <summary>
    /// The mission scene shows its own loading panels while it starts.
    /// </summary>
    public void loadLevelWithLoadingScen(string name)
    {
        loadLevelAsync(name);
    }

    /// <summary>
    /// On the first level there is nothing to go back to, so the game quits.
    /// </summary>
    public void backLastLevel()
    {
        if (lastLevels.Count == 0)
        {
            Application.Quit();
        }
        else
        {
            Application.LoadLevel(lastLevels.Pop());
        }
    }
}
