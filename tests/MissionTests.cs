/*
 * Starts a story mission and works the player's items, weapons, HUD and state, either through send
 * commands on Player and FPSPlayer or through direct calls on PlayerPropsManager. It checks item
 * counts, timers and what gets saved. Count reads how many of an item the player's pack holds.
 * Timed effects are driven by wait commands, so each expected value follows from the seconds
 * waited.
 */
using System;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
    private static int Count(string item) => Setting.GetPackItem(item).num;

    [Fact]
    public void MusicStartsByTheSettings()
    {
        // Music follows Config.isMusicOn when a mission starts, so the setting is changed before
        // leaving and starting the mission again.
        Mission();
        Assert.True(Props.musicSource.isPlaying);
        Config.isMusicOn = false;
        Run("key Escape", "send GameEntry OnStartStory 2");
        Assert.False(Props.musicSource.isPlaying);
    }

    [Fact]
    public void HealthRecoverHealsUpToTheMaximumAndSpendsOneItem()
    {
        // At full health a health recover still spends an item. From 50 it heals up to the maximum
        // of 100, updates the HP label and saves the new count of 2. The 1-second wait clears the
        // cooldown, so the last attempt fails only because the pack is empty.
        Mission();
        Run("send Player healthRecover");
        Assert.Equal(3, Count("healthRecover"));
        Props.fPSPlayer.hitPoints = 50;
        Run("send Player healthRecover");
        Assert.Equal(100, Props.getHp());
        Assert.Equal("HP 100%  Proof 0%", Label("HP"));
        Assert.Contains("\"healthRecover\",\"num\":2", PlayerPrefs.GetString("player_configuration"));

        Props.fPSPlayer.hitPoints = 50;
        Setting.GetPackItem("healthRecover").num = 0;
        Run("wait 1", "send Player healthRecover");
        Assert.Equal(50, Props.getHp());
    }

    [Fact]
    public void ItemsShareOneHalfSecondCooldown()
    {
        // The grenade starts the shared half-second cooldown, so the health recover and time
        // freeze sent right after it are refused. After 0.5 seconds the health recover goes
        // through.
        Mission();
        Props.fPSPlayer.hitPoints = 50;
        Run("send Player throwHighGrenade", "send Player healthRecover", "send Player timeFreeze");
        Assert.Equal((2, 3, 3), (Count("highGrenade"), Count("healthRecover"), Count("timeFreeze")));
        Run("wait 0.5", "send Player healthRecover");
        Assert.Equal(2, Count("healthRecover"));
    }

    [Fact]
    public void GrenadesAreAimedAtAZombieOrThrownFree()
    {
        // With a zombie present, the normal grenade is aimed at it with velocity x -6 and z 60.
        // Once the zombie is disabled, the burn grenade flies straight ahead at z 40 with y 6.
        // Each grenade kind carries its own damage.
        Mission();
        Run("send Player throwNormalGrenade");
        Rigidbody aimed = Get<Rigidbody>("Grenade(Clone)");
        Assert.Equal(200f, Get<Grenade>("Grenade(Clone)").damage);
        Assert.Equal((-6f, 60f), (aimed.velocity.x, aimed.velocity.z));
        Assert.Equal(2, Count("normalGrenade"));

        Run("send Zombie SetActive False", "wait 0.5", "send Player throwBurnGrenade");
        Vector3 free = Get<Rigidbody>("BurnGrenade(Clone)").velocity;
        Assert.Equal(40f, free.z);
        Assert.Equal(6f, free.y);
        Assert.Equal(300f, Get<BurnGrenade>("BurnGrenade(Clone)").damage);
        Assert.Equal(2, Count("burnGrenade"));

        Run("wait 0.5", "send Player throwHighGrenade");
        Assert.Equal(400f, Get<HighGrenade>("HighGrenade(Clone)").damage);
        Assert.Equal(2, Count("highGrenade"));
    }

    [Fact]
    public void OneAttractTargetAtATimeUntilItDies()
    {
        // The handle counts how often zombies are told to retarget. The player looks upward, yet
        // the target lands 8 units straight ahead at height 0.1. While it exists, the self
        // destruct target and a second attract target are refused, so one item and one update
        // follow.
        Mission();
        int updates = 0;
        Props.updateZombieTargetHandle = () => updates++;
        Props.fPSPlayer.transform.rotation = Quaternion.LookRotation(new Vector3(0, 1, 1));
        Run("send Player throwZombieAttracTarget", "wait 0.5", "send Player throwSelfDestructTarget", "send Player throwZombieAttracTarget");
        Assert.Equal("(0.00, 0.10, 8.00)", Get<Transform>("ZombieAttractTarget(Clone)").position.ToString());
        Assert.Same(Props, Props.zombieAttractTarget.mPlayerPropsManager);
        Assert.Equal((2, 1), (Count("zombieAttractTarget"), updates));

        // After 10 seconds the target dies, the reference is cleared and zombies retarget a second
        // time. The self destruct target can then be placed, at y -0.3, without spending an
        // attract target.
        Run("wait 10");
        Assert.Null(Props.zombieAttractTarget);
        Assert.False(Shown("ZombieAttractTarget(Clone)"));
        Assert.Equal(2, updates);

        Run("send Player throwSelfDestructTarget");
        Assert.Equal(-0.3f, Get<Transform>("SelfDestructTarget(Clone)").position.y, 3);
        Assert.Equal(2, Count("zombieAttractTarget"));
    }

    [Fact]
    public void TimeFreezeSlowsZombiesOnceAndStallsWhilePaused()
    {
        // The second time freeze, sent while the first still runs, is refused: speed 0.4, one item
        // spent, one update. Pausing zeroes timeScale and music volume, and 20 paused seconds
        // leave the freeze in place. After continuing, 9 more seconds end it, and speed returns to
        // 1 with a second update.
        Mission();
        int updates = 0;
        Props.updatezombieMotionSpeedHandle = () => updates++;
        Run("send Player timeFreeze", "wait 1", "send Player timeFreeze");
        Assert.Equal((0.4f, 2, 1), (Props.zombieMotionSpeed, Count("timeFreeze"), updates));

        Run("send Player OnPause");
        Assert.Equal((0f, 0f), (Time.timeScale, Props.musicSource.volume));
        Run("wait 20");
        Assert.Equal(0.4f, Props.zombieMotionSpeed);
        Run("send Player OnContinue");
        Assert.Equal((1f, 0.8f), (Time.timeScale, Props.musicSource.volume));
        Run("wait 9");
        Assert.Equal((1f, 2), (Props.zombieMotionSpeed, updates));
    }

    [Fact]
    public void HeadLargenGrowsThenWearsOffWithoutStacking()
    {
        // A second use while the head is large is refused: rate 1.7, one item spent. After 10
        // seconds in all the head is no longer large, but the rate reaches 1 only a second later.
        Mission();
        Run("send Player useHeadLargen", "wait 1", "send Player useHeadLargen");
        Assert.Equal((1.7f, 2), (Props.headLargenRate, Count("headLargen")));
        Run("wait 9");
        Assert.False(Props.isHeadLarge);
        Run("wait 1");
        Assert.Equal(1f, Props.headLargenRate);
    }

    [Fact]
    public void TheHudShowsWhatThePlayerPassesOn()
    {
        // Each HUD callback writes its own label. The oil update reuses the Ammo label and OnHurt
        // the HP label, replacing what was there, and ShowClaw(true) mirrors the claw sign with x
        // scale -1.
        Mission();
        Props.OnUpdateAmmo(3, 20, false, true);
        Assert.Equal("Ammo 3/20 golden", Label("Ammo"));
        Props.OnUpdateOil(7.5f, false);
        Assert.Equal("Oil 7.5", Label("Ammo"));
        Props.OnUpdateHP(0.5f, 0.25f);
        Assert.Equal("HP 50%  Proof 25%", Label("HP"));
        Props.OnHurt(40);
        Assert.Equal("HP 40", Label("HP"));
        Props.OnChangeWeapon("20006");
        Props.OnUpdateWeaponFireRate(3);
        Assert.Equal("Weapon 20006, fire rate 3", Label("Weapon"));
        Props.showMissionWords(new[] { "Kill", "them", "all" });
        Assert.Equal("Kill them all", Label("Words"));
        Props.showWarningWord("Hurry");
        Assert.Equal("Hurry", Label("Words"));
        Props.GotHurt(90);
        Props.ShowBit();
        Props.ShowClaw(true);
        Props.SplashBlood();
        Assert.Equal("Hurt from 90", Label("HurtSign"));
        Assert.True(Shown("BitSign") && Shown("Blood"));
        Assert.Equal(-1f, Get<Transform>("ClawSign").localScale.x);
    }

    [Fact]
    public void WeaponControlsFireReloadSwapAndSaveAmmo()
    {
        // 20012 is not owned. 20001's 12 rounds start as 5 loaded and 7 in reserve. Firing for 0.9
        // seconds uses 2, and the reload fills the clip to 5/5. The swap skips 20012 to reach
        // 20006, and OnGameExit saves 20001's 10 rounds. OnUpdateSensitivity copies 2.5 to the
        // mouse look.
        Config.weapons = new[] { new UserWeapon { id = "20001", own = true, ammo = 12 }, new UserWeapon { id = "20012" }, new UserWeapon { id = "20006", own = true, ammo = 3 } };
        Config.mouseSensitivity = 2.5f;
        Mission();
        Assert.Equal("Ammo 5/7", Label("Ammo"));
        Run("send Player OnStartFire", "wait 0.9", "send Player OnStopFire", "wait 1");
        Assert.Equal((3, "Ammo 3/7"), (Props.currentAmmo(), Label("Ammo")));
        Run("send Player OnReload");
        Assert.Equal("Ammo 5/5", Label("Ammo"));
        Run("send Player OnSwipWeapon");
        Assert.Equal(("Weapon 20006", "Ammo 3/0"), (Label("Weapon"), Label("Ammo")));
        Run("send Player OnGameExit", "send Player OnUpdateSensitivity", "send Player OnAim");
        Assert.Contains("\"ammo\":10", PlayerPrefs.GetString("player_configuration"));
        Assert.Equal(2.5f, Get<SmoothMouseLook>("FPSPlayer").sensitivity);
        Assert.True(Props.fPSPlayer.isAiming);
        Assert.False(Props.showLuckAmmo);
    }

    [Fact]
    public void SuccessAndFailureEndTheMission()
    {
        Mission();
        // debugSuccess is picked up within a tenth of a second and cleared, and the mission ends
        // as a win: the success sign and touch mask appear, and the crosshair and weapon model go
        // away. ShowFailEffect ends a fresh mission as a loss in the same way.
        Props.debugSuccess = true;
        Run("wait 0.1");
        Assert.False(Props.debugSuccess);
        Assert.True(Shown("SuccessSign") && Shown("TouchMask"));
        Assert.False(Shown("CrossHair") || Shown("WeaponModel"));

        Run("key Escape", "send GameEntry OnStartStory 2", "send Player ShowFailEffect");
        Assert.True(Shown("FailedSign") && Shown("TouchMask"));
        Assert.False(Shown("SuccessSign") || Shown("CrossHair"));
    }

    [Fact]
    public void PlayerStateRatesAndLock()
    {
        Mission();
        // 50 damage received with 100 maximum proof points gives a rate of 25. canAtmSound turns
        // false by 2.5 seconds and is true again by 5.1, while canGetBurnSound stays true.
        IPlayerState state = Props;
        Props.fPSPlayer.damageHasReceived = 50;
        Props.fPSPlayer.currentMaxmumProofPoints = 100;
        Assert.Equal(25, state.getDamageReceiveRate());
        Assert.True(state.canAtmSound() && state.canGetBurnSound());
        Run("wait 2.5");
        Assert.False(state.canAtmSound());
        Assert.True(state.canGetBurnSound());
        Run("wait 2.6");
        Assert.True(state.canAtmSound());

        // Setting lockUserBehaviour fires the handle once. With the lock on, the normal grenade,
        // attract target and head largen are not spent, while the high grenade still is.
        int locks = 0;
        Props.lockUserBehaviourHandle = () => locks++;
        state.lockUserBehaviour = true;
        Run("send Player throwNormalGrenade", "send Player throwZombieAttracTarget", "send Player useHeadLargen", "send Player throwHighGrenade");
        Assert.Equal((1, 3, 3, 3, 2), (locks, Count("normalGrenade"), Count("zombieAttractTarget"), Count("headLargen"), Count("highGrenade")));
    }

    [Fact]
    public void AProjectileCostsTenHealthDownToZero()
    {
        Mission();
        // A projectile takes 10 health and a zombie collider takes none. Ten more projectiles
        // would reach -10, but health stops at 0.
        Run("send FPSPlayer OnTriggerEnter Projectile", "send FPSPlayer OnTriggerEnter Zombie");
        Assert.Equal(90f, Get<PlayerStats>("FPSPlayer").health);
        for (int i = 0; i < 10; i++)
        {
            Run("send FPSPlayer OnTriggerEnter Projectile");
        }
        Assert.Equal(0f, Get<PlayerStats>("FPSPlayer").health);
    }

    [Fact]
    public void TutorialsLoadByStateAndStepOver()
    {
        // Tutorial 3 is loaded from tutorialsState. Stepping over removes it, moves the state to 4
        // and saves it. At 49 no tutorials controller is created.
        Config.tutorialsState = 3;
        Mission();
        Assert.Equal("Tutorial 3", Label("Tutorials_3(Clone)"));
        Run("send Tutorials_3(Clone) OnStepOver");
        Assert.False(Shown("Tutorials_3(Clone)"));
        Assert.Equal(4, Config.tutorialsState);
        Assert.Contains("\"tutorialsState\":4", PlayerPrefs.GetString("player_configuration"));

        Config.tutorialsState = 49;
        Run("key Escape", "send GameEntry OnStartStory 2");
        Assert.False(Shown("PlayerTutorialsController"));
    }

    [Fact]
    public void TheEndlessSniperTeachesTheScopeOnceWithoutSavingProgress()
    {
        // Stepping over the endless sniper scope tutorial leaves tutorialsState at 49. With
        // isNotNewToScopeMode set, the tutorial is not loaded again.
        Config.tutorialsState = 49;
        Open();
        Run("send GameEntry OnEndlessSniper", "send EndlessSniperMission(Clone) OnClick", "wait 0.1");
        Assert.Equal("EndlessSniper", Application.loadedLevelName);
        Run("send Tutorials_Endless_1(Clone) OnStepOver");
        Assert.Equal(49, Config.tutorialsState);

        Config.isNotNewToScopeMode = true;
        Run("key Escape", "send GameEntry OnEndlessSniper", "send EndlessSniperMission(Clone) OnClick");
        Assert.False(Shown("PlayerTutorialsController"));
    }

    [Fact]
    public void EscapeInAMissionGoesBackToTheMap()
    {
        Mission();
        Run("key Escape");
        Assert.Equal("map", Application.loadedLevelName);
        Assert.True(Shown("GameEntry"));
    }

    [Fact]
    public void TheLoadingPanelsAndCameraEffectRun()
    {
        // start is taken right after the story starts, and the loading panel's private startTime
        // must match it to 3 places. After 0.5 seconds the panel is gone and the camera effect
        // rate is 0.55.
        Open();
        Run("send GameEntry OnStartStory 2");
        float start = Time.time;
        Assert.True(Shown("LoadingPanel"));
        Run("wait 0.5");
        Assert.False(Shown("LoadingPanel"));
        Assert.Equal(start, (float)typeof(GamePanelUILoading).GetField("startTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Get<GamePanelUILoading>("UILoading")), 3);
        Assert.Equal(0.55f, Get<GamePanelCameraEffect>("CameraEffect").rate, 3);
    }
}
