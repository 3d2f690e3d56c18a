using System;

/// <summary>
/// One of the player's weapons: whether it is owned, still new, and its rounds.
/// </summary>
[Serializable]
public class UserWeapon
{
    public string id;
    public bool own;
    public bool isNew;
    public int ammo;

    public bool hasWeapon()
    {
        return own;
    }
}
