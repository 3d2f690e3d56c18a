using UnityEngine;

/// <summary>
/// A mission's button on the debug panel: a tap starts the mission.
/// </summary>
public class DebugMapButton : MonoBehaviour
{
    public int missionIndex;
    public GameEntry gameEntry;

    void OnClick()
    {
        gameEntry.OnStartStory(missionIndex);
    }
}
