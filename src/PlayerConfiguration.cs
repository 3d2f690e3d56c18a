using System;

/// <summary>
/// The player's progress and belongings, saved as JSON by GameZomSetting. The defaults are a new
/// player's.
/// </summary>
[Serializable]
public class PlayerConfiguration
{
    /// <summary>
    /// Where a mission's button stands on the map.
    /// </summary>
    [Serializable]
    public class MissionInfo
    {
        public int index;
        public float x;
        public float y;
    }

    public MissionInfo[] missionInfoList;
    public bool[] missionPrecess = new bool[46];
    public int tutorialsState = 1;
    public bool isSoundOn = true;
    public bool isMusicOn = true;
    public int freeSpinCount;
    public bool isNotNewToScopeMode;
    public int cash;
    public int gold;
    public float mouseSensitivity = 1f;
    public string equipedWeaponId = "20001";
    public UserPack pack = new UserPack();
    public UserWeapon[] weapons = { new UserWeapon { id = "20001", own = true, ammo = 60 } };
}
