using UnityEngine;

/// <summary>
/// A mission's button on the map: a tap opens the mission's info.
/// </summary>
public class MapButton : MonoBehaviour
{
    public int missionIndex;
    public GameEntry gameEntry;

    void OnClick()
    {
        gameEntry.OnShowMissionInfo(missionIndex);
    }
}
