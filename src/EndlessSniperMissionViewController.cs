using UnityEngine;

/// <summary>
/// The endless sniper mission's panel; a tap on it starts the endless mission.
/// </summary>
public class EndlessSniperMissionViewController : MonoBehaviour
{
    public GameEntry gameEntry;

    public void updateData()
    {
        GetComponent<TextMesh>().text = "Endless sniper";
    }

    void OnClick()
    {
        LevelController.GetInstance().loadLevelWithLoadingScen("EndlessSniper");
    }
}
