using System;
using UnityEngine;

/// <summary>
/// The one store of the player's data. It loads the saved data from PlayerPrefs on first use and
/// keeps the session's counters; save() writes them all back.
/// </summary>
public class GameZomSetting
{
    public enum BANK_SOURCE
    {
        BOTTOMPANEL,
        MAP
    }

    /// <summary>
    /// Real time of the first load, from which the offers count their 360 seconds.
    /// </summary>
    public static float firstLoadTime;
    private static GameZomSetting instance;
    public BANK_SOURCE bankSource;
    public PlayerConfiguration playerConfiguration;
    public StaticMissionContent staticMissionContent;
    public WeaponConfiguration weaponConfiguration = new WeaponConfiguration();
    public DailyTaskController dailyTaskController;
    /// <summary>
    /// Default spots of the map's five mission slots. None has x = 0, which GameEntry reads as
    /// "no position".
    /// </summary>
    public Vector2[] list_missionPos = { new Vector2(-200, 80), new Vector2(-90, -60), new Vector2(20, 100), new Vector2(130, -40), new Vector2(220, 60) };
    public int completecntbyMpFive;
    public int failTimes;
    public bool needPopupSpecialOff;
    public bool notShowAdThisSession;
    public string failOfferGift;

    public static GameZomSetting GetInstance()
    {
        if (instance == null)
        {
            instance = new GameZomSetting();
            firstLoadTime = Time.realtimeSinceStartup;
            instance.refreshGameSetting();
        }
        return instance;
    }

    public bool isTutorialsOver
    {
        get { return playerConfiguration.tutorialsState > 48; }
    }

    public void refreshGameSetting()
    {
        playerConfiguration = Load<PlayerConfiguration>("player_configuration");
        dailyTaskController = Load<DailyTaskController>("daily_task");
        staticMissionContent = JsonUtility.FromJson<StaticMissionContent>(((TextAsset)Resources.Load("Data/missions")).text);
        completecntbyMpFive = PlayerPrefs.GetInt("completecntbyMpFive");
        failTimes = PlayerPrefs.GetInt("failTimes");
        needPopupSpecialOff = PlayerPrefs.GetInt("needPopupSpecialOff") == 1;
        failOfferGift = PlayerPrefs.GetString("fail_offer_gift_name");
    }

    private static T Load<T>(string key) where T : new()
    {
        string json = PlayerPrefs.GetString(key);
        return json == "" ? new T() : JsonUtility.FromJson<T>(json);
    }

    public void save()
    {
        PlayerPrefs.SetString("player_configuration", JsonUtility.ToJson(playerConfiguration));
        PlayerPrefs.SetString("daily_task", JsonUtility.ToJson(dailyTaskController));
        PlayerPrefs.SetInt("completecntbyMpFive", completecntbyMpFive);
        PlayerPrefs.SetInt("failTimes", failTimes);
        PlayerPrefs.SetInt("needPopupSpecialOff", needPopupSpecialOff ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void reset()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A saved day other than today starts the new day's tasks.
    /// </summary>
    public void checkTime()
    {
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        if (dailyTaskController.day != today)
        {
            dailyTaskController = new DailyTaskController
            {
                day = today,
                tasks = new[]
                {
                    new DailyTaskController.DailyTask { name = "Complete missions", target = 3 },
                    new DailyTaskController.DailyTask { name = "Kill zombies", target = 50 },
                    new DailyTaskController.DailyTask { name = "Head shots", target = 10 }
                }
            };
            save();
        }
    }

    public bool hasNewWeapon()
    {
        return Array.Exists(playerConfiguration.weapons, w => w.hasWeapon() && w.isNew);
    }

    /// <summary>
    /// The player's weapon with that id, or an unowned one.
    /// </summary>
    public UserWeapon weaponWithId(string id)
    {
        return Array.Find(playerConfiguration.weapons, w => w.id == id) ?? new UserWeapon { id = id };
    }

    public void purchaseSingleResource(Resource resource)
    {
        playerConfiguration.cash += resource.cash;
        playerConfiguration.gold += resource.gold;
        save();
    }

    public void tryEquipCharacter(WeaponConfiguration.ShopItem item)
    {
        if (weaponWithId(item.id).hasWeapon())
        {
            playerConfiguration.equipedWeaponId = item.id;
            save();
        }
    }

    public UserPack.PackItem GetPackItem(string id)
    {
        return Array.Find(playerConfiguration.pack.items, i => i.id == id);
    }
}
