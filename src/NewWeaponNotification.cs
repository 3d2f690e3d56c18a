using UnityEngine;

/// <summary>
/// Tells the player on the map about a weapon just got.
/// </summary>
public class NewWeaponNotification : MonoBehaviour
{
    public GameEntry gameEntry;

    public void setWeaponInfo(UserWeapon weapon)
    {
        GetComponent<TextMesh>().text = "New weapon " + weapon.id;
        weapon.isNew = false;
    }
}
