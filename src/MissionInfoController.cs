using UnityEngine;

/// <summary>
/// The panel that shows a mission before it starts.
/// </summary>
public class MissionInfoController : MonoBehaviour
{
    public StaticMissionContent.Mission mission;
    public GameEntry curGameEntry;

    public void UpdateUI()
    {
        GetComponent<TextMesh>().text = "Mission " + mission.type + " in " + mission.scen;
    }
}
