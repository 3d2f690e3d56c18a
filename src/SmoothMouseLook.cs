using UnityEngine;

/// <summary>
/// The player's look, turned by the pointer at the sensitivity that the settings give.
/// </summary>
public class SmoothMouseLook : MonoBehaviour
{
    public float sensitivity = 1f;

    public void OnUpdateSensitivity()
    {
        sensitivity = GameZomSetting.GetInstance().playerConfiguration.mouseSensitivity;
    }
}
