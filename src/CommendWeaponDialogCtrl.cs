using UnityEngine;

/// <summary>
/// The weapon offer panel; it shows the weapon that was set before it opened.
/// </summary>
public class CommendWeaponDialogCtrl : MonoBehaviour
{
    private static int weaponId;

    public static void SetWeaponId(int id)
    {
        weaponId = id;
    }

    void OnEnable()
    {
        GetComponent<TextMesh>().text = "Weapon offer " + weaponId;
    }
}
