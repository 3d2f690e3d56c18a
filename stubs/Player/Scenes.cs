// Stand-in for the Unity player's scenes and prefabs: builds each level's objects and wires the
// scripts' fields as the scenes would.
using System;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// The prefabs that Resources.Load names.
    /// </summary>
    public static void RegisterPrefabs()
    {
        Engine.prefabs["Prefabs/grenades_1"] = Engine.Prefab(Grenade<Grenade>("Grenade"));
        Engine.prefabs["Prefabs/grenades_2"] = Engine.Prefab(Grenade<HighGrenade>("HighGrenade"));
        Engine.prefabs["Prefabs/grenades_3"] = Engine.Prefab(Grenade<BurnGrenade>("BurnGrenade"));
        Engine.prefabs["Prefabs/SelfDestructTarget"] = Prefab<ZombieAttractTarget>("SelfDestructTarget");
        Engine.prefabs["Prefabs/ZombieAttractTarget"] = Prefab<ZombieAttractTarget>("ZombieAttractTarget");
        for (int state = 1; state <= 48; state++)
        {
            Engine.prefabs["Tutorials/Tutorials_" + state] = Tutorial("Tutorials_" + state, state);
        }
        Engine.prefabs["Tutorials/Tutorials_Endless_1"] = Tutorial("Tutorials_Endless_1", 1);
        Engine.prefabs["Gift/Announcement"] = Engine.Prefab(Object("Announcement", null, true, "Announcement"));
    }

    /// <summary>
    /// The map, a mission scene for any mission's scene, or a bare screen.
    /// </summary>
    public static void Build(string level)
    {
        if (level == "map")
        {
            Map();
        }
        else if (level == "EndlessSniper" || Array.Exists(GameZomSetting.GetInstance().staticMissionContent.missions, m => m.scen == level))
        {
            Mission(level);
        }
        else
        {
            // Any other level name gets a bare labelled screen here, while Unity's
            // Application.LoadLevel loads nothing for a scene that is not in the build and reports
            // an error.
            Object(level, null, true, level).AddComponent<GameScenKeyEvent>();
        }
    }

    private static void Map()
    {
        GameEntry entry = Object("GameEntry").AddComponent<GameEntry>();
        Transform ui = entry.transform;
        entry.mapButton = Prefab<DebugMapButton>("DebugMapButton", b => b.gameEntry = entry);
        entry.killAllMapButton = Prefab<MapButton>("KillAllMapButton", b => b.gameEntry = entry);
        entry.protectMapButton = Prefab<MapButton>("ProtectMapButton", b => b.gameEntry = entry);
        entry.bossMapButton = Prefab<MapButton>("BossMapButton", b => b.gameEntry = entry);
        entry.timeLimitMapButton = Prefab<MapButton>("TimeLimitMapButton", b => b.gameEntry = entry);
        entry.mapButtonPanel = Object("MapButtons", ui).transform;
        entry.debugMissionGameObject = Object("DebugPanel", ui, false);
        entry.debugMapButtonPanel = entry.debugMissionGameObject.transform;
        entry.missionInfoObject = Prefab<MissionInfoController>("MissionInfo");
        entry.missionInfoParent = Object("MissionInfoParent", ui).transform;
        entry.topBarLogic = View<TopBarLogic>("TopBar", ui, true);
        entry.topBarLogic.loadingObject = Object("Loading", entry.topBarLogic.transform, false, "Loading");
        entry.newWeaponNotification = View<NewWeaponNotification>("NewWeaponNotification", ui, false);
        entry.spinnerBtn = Object("SpinnerBtn", ui, false);
        entry.fromFirstLoadObject = Object("FromFirstLoad", ui, false);
        entry.vungleButton = Object("VungleButton", ui);
        entry.vungleGold = Object("VungleGold", ui);
        entry.spinnerNewSignObject = Object("SpinnerNewSign", ui);
        entry.specialOffObject = Prefab<SpecialOffPopupController>("SpecialOffPopup");
        entry.specialOffParent = Object("Popups", ui).transform;
        entry.specialOffBtn = Object("SpecialOffBtn", ui);
        entry.dailyTaskObject = Prefab<DailyTaskViewController>("DailyTasks");
        entry.dailyTaskBtn = Object("DailyTaskBtn", ui);
        entry.onlineRewardObject = Prefab<OnlineRewardsViewController>("OnlineRewards");
        entry.onlineRewardBtn = Object("OnlineRewardBtn", ui);
        entry.luckOfMoneyGameObject = Prefab<LuckOfMoneyController>("LuckOfMoney");
        entry.endlessSniperMissionGameObject = Prefab<EndlessSniperMissionViewController>("EndlessSniperMission");
        entry.profilePanel = Object("Profile", ui, false, "Profile");
        entry.onemaoGiftPanel = View<GiftDialogController>("OneMaoGift", ui, false).gameObject;
        entry.bigGiftPanel = View<GiftDialogController>("BigGift", ui, false).gameObject;
        entry.commendweaponPanel = View<CommendWeaponDialogCtrl>("CommendWeapon", ui, false).gameObject;
        entry.btnBigGift = Object("BigGiftBtn", ui);
        entry.btnSpecialOff = Object("GiftSpecialOffBtn", ui);
        entry.panelHint = Engine.Prefab(Object("PanelHint", null, true, "Pay for the sales off in the shop"));
    }

    private static void Mission(string level)
    {
        PlayerPropsManager props = Object("Player").AddComponent<PlayerPropsManager>();
        props.audioSource = props.gameObject.AddComponent<AudioSource>();
        props.musicSource = Object("Music", props.transform).AddComponent<AudioSource>();
        props.missionEffectSource = Object("MissionEffect", props.transform).AddComponent<AudioSource>();
        props.scenMusic = new[] { new AudioClip { name = level } };
        props.fPSPlayer = Object("FPSPlayer", props.transform).AddComponent<FPSPlayer>();
        props.fPSPlayer.playerPropsManager = props;
        props.fPSPlayer.transform.localPosition = new Vector3(0, 1, 0);
        props.fPSPlayer.gameObject.AddComponent<PlayerStats>();
        props.fPSPlayer.gameObject.AddComponent<BoxCollider>();
        props.smoothMouseLook = props.fPSPlayer.gameObject.AddComponent<SmoothMouseLook>();
        props.playerWeapons = Object("FPS Weapons", props.fPSPlayer.transform).AddComponent<PlayerWeapons>();
        props.playerWeapons.playerPropsManager = props;
        props.playerWeapons.transform.localPosition = new Vector3(0, 0.5f, 0);
        props.playerWeapons.weaponModel = Object("WeaponModel", props.playerWeapons.transform);

        SnipUIManager hud = Object("HUD").AddComponent<SnipUIManager>();
        props.snipUIManager = hud;
        hud.crossHairManager = Object("CrossHair", hud.transform).AddComponent<CrossHairManager>();
        hud.hpLabel = Object("HP", hud.transform, true, "").GetComponent<TextMesh>();
        hud.ammoLabel = Object("Ammo", hud.transform, true, "").GetComponent<TextMesh>();
        hud.weaponLabel = Object("Weapon", hud.transform, true, "").GetComponent<TextMesh>();
        hud.wordsLabel = Object("Words", hud.transform, true, "").GetComponent<TextMesh>();
        hud.hurtSign = Object("HurtSign", hud.transform, false, "");
        hud.bitSign = Object("BitSign", hud.transform, false, "Bit");
        hud.clawSign = Object("ClawSign", hud.transform, false, "Claw");
        hud.touchMask = Object("TouchMask", hud.transform, false, "Touch disabled");
        hud.failedSign = Object("FailedSign", hud.transform, false, "Mission failed");
        hud.successSign = Object("SuccessSign", hud.transform, false, "Mission complete");
        hud.gameObject.AddComponent<SplashBloodController>().blood = Object("Blood", hud.transform, false, "Blood");
        props.scoreViewController = Object("Score", hud.transform).AddComponent<ScoreViewController>();

        PlayerTutorialsController tutorials = Object("PlayerTutorialsController").AddComponent<PlayerTutorialsController>();
        tutorials.parent = Object("Tutorials", Object("TutorialsPanel").transform).transform;
        tutorials.isEndlessSniper = level == "EndlessSniper";
        Object("GameScenKeyEvent").AddComponent<GameScenKeyEvent>();
        Object("LoadingPanel").AddComponent<GamePanelLoadingController>();
        Object("UILoading").AddComponent<GamePanelUILoading>();
        Object("CameraEffect").AddComponent<GamePanelCameraEffect>();
        Box("Zombie", LayerMask.NameToLayer("Zombie"), new Vector3(0, 1, 10), new Vector3(1, 2, 1)).tag = "Zombie";
        Box("Ground", LayerMask.NameToLayer("World Collision"), new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100));
        Box("Projectile", 0, new Vector3(0, 1.5f, 5), new Vector3(0.1f, 0.1f, 0.1f)).AddComponent<ProjectileCollider>();
    }

    private static GameObject Object(string name, Transform parent = null, bool active = true, string label = null)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        gameObject.SetActive(active);
        if (label != null)
        {
            gameObject.AddComponent<TextMesh>().text = label;
        }
        return gameObject;
    }

    /// <summary>
    /// A view that writes what it shows into the TextMesh label on its object.
    /// </summary>
    private static T View<T>(string name, Transform parent, bool active) where T : Component, new()
    {
        return Object(name, parent, active, "").AddComponent<T>();
    }

    private static GameObject Prefab<T>(string name, Action<T> wire = null) where T : Component, new()
    {
        T view = View<T>(name, null, true);
        wire?.Invoke(view);
        return Engine.Prefab(view.gameObject);
    }

    private static GameObject Grenade<T>(string name) where T : Grenade, new()
    {
        GameObject grenade = Object(name);
        grenade.AddComponent<T>();
        grenade.AddComponent<Rigidbody>();
        return grenade;
    }

    private static GameObject Tutorial(string name, int state)
    {
        GameObject tutorial = Object(name, null, true, "Tutorial " + state);
        tutorial.AddComponent<TutorialsBase>().state = state;
        return Engine.Prefab(tutorial);
    }

    private static GameObject Box(string name, int layer, Vector3 position, Vector3 size)
    {
        GameObject box = Object(name);
        box.layer = layer;
        box.transform.position = position;
        box.AddComponent<BoxCollider>().size = size;
        return box;
    }
}
