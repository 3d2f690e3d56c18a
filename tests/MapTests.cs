/*
 * Drives the map scene through the Open, Revisit and Run helpers and checks what the map builds
 * from the player's state: which mission buttons appear, which offer and gift dialogs open after
 * failures or payments, where each button leads and what gets saved. Most tests set Config or
 * Setting fields first and then call Open or Revisit, because the map reads that state when it
 * starts. The seconds passed to Open set how long ago the game was first loaded. Tests that expect
 * an offer use 361; the test that expects none uses 300.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
    /// <summary>
    /// Reads the mission index of each child of MapButtons in child order, so the array follows the
    /// order of the map's children, not a sorted list.
    /// </summary>
    private static int[] MissionButtons() =>
        GameObject.Find("MapButtons").transform.children.Select(t => t.GetComponent<MapButton>().missionIndex).ToArray();

    [Fact]
    public void TheMapOpensByTutorialProgress()
    {
        // A fresh player sees only the first tutorial story button, with the spinner, spinner
        // sign, special-offer and daily-task buttons hidden, while the big gift button already
        // shows.
        Open();
        Assert.Equal(0, Get<MapButton>("Tutorials_Story_0").missionIndex);
        Assert.False(Shown("SpinnerBtn") || Shown("SpinnerNewSign") || Shown("GiftSpecialOffBtn") || Shown("DailyTaskBtn"));
        Assert.True(Shown("BigGiftBtn"));

        // The map reads these values only when it starts, so each change is followed by Revisit.
        // With tutorialsState 16, one free spin and completecntbyMpFive at 2, the second tutorial
        // story, the spinner's new sign and the special-offer button appear.
        Config.tutorialsState = 16;
        Config.freeSpinCount = 1;
        Setting.completecntbyMpFive = 2;
        Revisit();
        Assert.Equal(1, Get<MapButton>("Tutorials_Story_1").missionIndex);
        Assert.True(Shown("SpinnerNewSign") && Shown("GiftSpecialOffBtn"));

        // At 49 the tutorial buttons give way to regular mission buttons, starting at index 2 for
        // a player with no mission marked done.
        Config.tutorialsState = 49;
        Revisit();
        Assert.Equal(new[] { 2 }, MissionButtons());
        Assert.True(Shown("SpinnerBtn") && Shown("DailyTaskBtn"));
    }

    [Fact]
    public void GenerateStoryPlacesTheFirstOpenMissionsAndKeepsTheirSpots()
    {
        // Missions 2 to 5 are marked done, so the first open ones are 6, 7 and 8, and the map
        // lists exactly these three.
        Config.tutorialsState = 49;
        for (int i = 2; i < 6; i++)
        {
            Config.missionPrecess[i] = true;
        }
        Open();
        Assert.Equal(new[] { 6, 7, 8 }, MissionButtons());
        // The third child sits at the third saved position. The second child, the button for
        // mission 7, is created from the boss prefab.
        Transform third = GameObject.Find("MapButtons").transform.children[2];
        Assert.Equal(Setting.list_missionPos[2].x, third.localPosition.x);
        Assert.Equal("BossMapButton(Clone)", GameObject.Find("MapButtons").transform.children[1].gameObject.name);

        // Finishing mission 6 shifts the list to 7, 8, 9. Mission 7, now the first child, keeps
        // the x of the second saved position it had before, so a button keeps its spot instead of
        // moving to the first slot.
        Config.missionPrecess[6] = true;
        Revisit();
        Assert.Equal(new[] { 7, 8, 9 }, MissionButtons());
        Assert.Equal(Setting.list_missionPos[1].x, GameObject.Find("MapButtons").transform.children[0].localPosition.x);
    }

    [Fact]
    public void ArrivingWithANewWeaponShowsTheNotice()
    {
        // The weapon handed over through transmitObject is announced on arrival, and the map
        // clears its isNew flag and empties transmitObject, so the handover is used up.
        UserWeapon weapon = new UserWeapon { id = "20016", own = true, isNew = true };
        LevelController.GetInstance().transmitObject = weapon;
        Open();
        Assert.Equal("New weapon 20016", Label("NewWeaponNotification"));
        Assert.False(weapon.isNew);
        Assert.Null(LevelController.GetInstance().transmitObject);
    }

    [Fact]
    public void FailedMissionsOfferTheFixedSequenceThenRandomOffers()
    {
        // 361 seconds puts the first load just past six minutes. With failTimes still 0, no offer
        // appears.
        Config.tutorialsState = 49;
        Open(361);
        Assert.False(Shown("CommendWeapon"));
        // Each failure counted before Revisit brings the next weapon of this fixed order, and
        // showing the offer resets failTimes to 0.
        foreach (string offer in new[] { "20016", "20012", "20014", "20006" })
        {
            Setting.failTimes = 1;
            Revisit();
            Assert.Equal("Weapon offer " + offer, Label("CommendWeapon"));
            Assert.Equal(0, Setting.failTimes);
        }
        // After the four weapons, the fifth failure opens the big gift package and stores its name
        // in PlayerPrefs under fail_offer_gift_name.
        Setting.failTimes = 1;
        Revisit();
        Assert.Equal("Gift 5", Label("BigGift"));
        Assert.Equal("P90M4M249yangdaoBigGift", PlayerPrefs.GetString("fail_offer_gift_name"));

        // From here the offer is random and may not come on a given visit, so the map is revisited
        // up to 100 times while failTimes stays 1. The test passes if either a weapon offer or a
        // gift shows.
        for (int i = 0; i < 100 && Setting.failTimes == 1; i++)
        {
            Revisit();
        }
        Assert.True(Shown("CommendWeapon") || Shown("BigGift"));
    }

    [Fact]
    public void APaidOrOwnedOfferOpensNothingButIsPassed()
    {
        // With package 2 recorded as paid and 20012 owned, the first two failures open no dialog.
        // Each of them still resets failTimes, so the third failure reaches 20014.
        PlayerPrefs.SetInt("offer_gift_package_pay_done_2", 1);
        Config.tutorialsState = 49;
        Config.weapons = Config.weapons.Append(new UserWeapon { id = "20012", own = true }).ToArray();
        Setting.failTimes = 1;
        Open(361);
        Assert.False(Shown("CommendWeapon"));
        Assert.Equal(0, Setting.failTimes);
        Setting.failTimes = 1;
        Revisit();
        Assert.False(Shown("CommendWeapon"));
        Setting.failTimes = 1;
        Revisit();
        Assert.Equal("Weapon offer 20014", Label("CommendWeapon"));
    }

    [Fact]
    public void NoOfferBeforeSixMinutesOrBeforeTheTutorialsEnd()
    {
        // With tutorialsState at its starting value, a failure is not used up even past six
        // minutes, and failTimes stays 1. After the tutorials end, 300 seconds is too early for
        // both the weapon offer and the special-offer popup, and OnLevelHardOfferWeapon returns
        // false.
        Setting.failTimes = 1;
        Setting.completecntbyMpFive = 1;
        Open(361);
        Assert.Equal(1, Setting.failTimes);
        Config.tutorialsState = 49;
        Open(300);
        Assert.False(Shown("CommendWeapon") || Shown("SpecialOffPopup(Clone)"));
        Assert.False(Get<GameEntry>("GameEntry").OnLevelHardOfferWeapon());
    }

    [Fact]
    public void TheSpecialOfferShowsOncePerPlayerAndFromItsButton()
    {
        // With completecntbyMpFive at 1 and needPopupSpecialOff set, the map pops up the special
        // offer once. The count then moves to 2 and the flag is cleared, so later visits do not
        // pop it up, though its button still opens it. At 0, the button opens nothing.
        Setting.completecntbyMpFive = 1;
        Setting.needPopupSpecialOff = true;
        Open(361);
        Assert.Equal("Special offer", Label("SpecialOffPopup(Clone)"));
        Assert.Equal(2, Setting.completecntbyMpFive);
        Assert.False(Setting.needPopupSpecialOff);
        Revisit();
        Assert.False(Shown("SpecialOffPopup(Clone)"));
        Run("send GameEntry OnGiftSpecialOff");
        Assert.True(Shown("SpecialOffPopup(Clone)"));

        Setting.completecntbyMpFive = 0;
        Revisit();
        Run("send GameEntry OnGiftSpecialOff");
        Assert.False(Shown("SpecialOffPopup(Clone)"));
    }

    [Fact]
    public void TheHardLevelWeaponOfferPicksAnUnpaidWeapon()
    {
        // OnLevelHardOfferWeapon may decline, so it is tried up to 100 times, and the weapon it
        // offers is one of 20012, 20014 and 20006. Once packages 3 to 5 are recorded as paid, 50
        // further tries all return false.
        Open(361);
        GameEntry entry = Get<GameEntry>("GameEntry");
        bool opened = false;
        for (int i = 0; i < 100 && !opened; i++)
        {
            opened = entry.OnLevelHardOfferWeapon();
        }
        Assert.Contains(Label("CommendWeapon"), new[] { "Weapon offer 20012", "Weapon offer 20014", "Weapon offer 20006" });

        for (int i = 3; i <= 5; i++)
        {
            PlayerPrefs.SetInt("offer_gift_package_pay_done_" + i, 1);
        }
        Assert.DoesNotContain(true, Enumerable.Range(0, 50).Select(_ => entry.OnLevelHardOfferWeapon()));
    }

    [Fact]
    public void TheGiftDialogsOpenUnlessPaid()
    {
        // Each gift dialog shows its package number, and the big gift keeps a reference to the
        // GameEntry that opened it. With package 1 recorded as paid, the OneMao button opens
        // nothing.
        Open();
        Run("send GameEntry OnGiftOneMao", "send GameEntry OnGiftBig");
        Assert.Equal("Gift 0", Label("OneMaoGift"));
        Assert.Equal("Gift 5", Label("BigGift"));
        Assert.Same(Get<GameEntry>("GameEntry"), Get<GiftDialogController>("BigGift").curGameEntry);

        PlayerPrefs.SetInt("offer_gift_package_pay_done_1", 1);
        Revisit();
        Run("send GameEntry OnGiftOneMao");
        Assert.False(Shown("OneMaoGift"));
    }

    [Fact]
    public void PopupsOpenOverTheMap()
    {
        // Each send opens its own popup over the map. The sales-off button only shows a hint
        // pointing to the shop.
        Open();
        Run("send GameEntry OnAnnouncement", "send GameEntry OnSalesOffPayment", "send GameEntry OnProfile", "send GameEntry OnOnlineRewards", "send GameEntry OnEndlessSniper");
        Assert.Equal("Announcement", Label("Announcement(Clone)"));
        Assert.Equal("Pay for the sales off in the shop", Label("PanelHint(Clone)"));
        Assert.True(Shown("Profile"));
        Assert.Equal("Endless sniper", Label("EndlessSniperMission(Clone)"));

        Assert.Equal("Online reward ready", Label("OnlineRewards(Clone)"));
        // ShowLuckOfMoney writes the cash and gold of the Resource it is given into its popup's
        // label.
        Get<GameEntry>("GameEntry").ShowLuckOfMoney(new Resource { cash = 50, gold = 2 });
        Assert.Equal("Luck of money: cash 50, gold 2", Label("LuckOfMoney(Clone)"));
    }

    [Fact]
    public void TheScreensOpenAndEscapeLeadsBack()
    {
        Open();
        // Each button loads the named level, and Escape must return to map every time before the
        // next button is tried.
        foreach (var (button, level) in new[] { ("OnShop", "shop"), ("OnSlot", "slot"), ("OnSpinner", "Spinner"), ("OnTools", "propsManager"),
            ("OnWeaponManager", "weapon"), ("OnEquipManager", "Equip"), ("OnCasinoTable", "CasinoTable"), ("OnTest", "street") })
        {
            Run("send GameEntry " + button);
            Assert.Equal(level, Application.loadedLevelName);
            Run("key Escape");
            Assert.Equal("map", Application.loadedLevelName);
        }
    }

    [Fact]
    public void TheBankOpensFourWays()
    {
        // Each case opens the map again because the bank leaves it for the shop. Two of the
        // buttons set bankSource to MAP and two to BOTTOMPANEL, and only the LuckOfMoneyCash one
        // passes bank_cash rather than bank through transmitObject.
        foreach (var (button, source, transmit) in new[] { ("OnPushToBankMap", GameZomSetting.BANK_SOURCE.MAP, "bank"), ("OnPushToBankLuckOfMoneyCash", GameZomSetting.BANK_SOURCE.MAP, "bank_cash"),
            ("OnPushToBank", GameZomSetting.BANK_SOURCE.BOTTOMPANEL, "bank"), ("OnPushToBankLuckOfMoney", GameZomSetting.BANK_SOURCE.BOTTOMPANEL, "bank") })
        {
            Open();
            Run("send GameEntry " + button);
            Assert.Equal("shop", Application.loadedLevelName);
            Assert.Equal(source, Setting.bankSource);
            Assert.Equal(transmit, LevelController.GetInstance().transmitObject);
        }
    }

    [Fact]
    public void DailyTasksShowTheirProgressAndHideWhenAllCollected()
    {
        // Once every task is marked collected, OnPaySuccess refreshes the map, and the daily-task
        // button disappears.
        Config.tutorialsState = 49;
        Open();
        Run("send GameEntry OnDailyTasks");
        Assert.StartsWith("Daily tasks; Complete missions 0/3; Kill zombies 0/50", Label("DailyTasks(Clone)"));
        Array.ForEach(Setting.dailyTaskController.tasks, t => t.collected = true);
        Run("send GameEntry OnPaySuccess");
        Assert.False(Shown("DailyTaskBtn"));
    }

    [Fact]
    public void MissionInfoAndMissionsStartFromTheMap()
    {
        // Clicking the first tutorial button shows its info and sets nextMission to mission 0. Two
        // more info requests leave three children under MissionInfoParent, and the last one,
        // mission 7, becomes nextMission.
        Open();
        Run("send Tutorials_Story_0 OnClick");
        Assert.Equal("Mission killAll in street", Label("MissionInfo_C"));
        Assert.Same(Setting.staticMissionContent.missions[0], LevelController.nextMission);
        Run("send GameEntry OnShowTutorials1MissionInfo", "send GameEntry OnShowMissionInfo 7");
        Assert.Equal(3, GameObject.Find("MissionInfoParent").transform.children.Count);
        Assert.Same(Setting.staticMissionContent.missions[7], LevelController.nextMission);

        // The first tutorial story loads factory with the player in it. A story started by index
        // loads the scene named in that mission's scen field.
        Run("send GameEntry OnStartTutorials1Story");
        Assert.Equal("factory", Application.loadedLevelName);
        Assert.True(Shown("Player"));
        Run("key Escape", "send GameEntry OnStartStory 5");
        Assert.Equal(Setting.staticMissionContent.missions[5].scen, Application.loadedLevelName);
    }

    [Fact]
    public void TheDebugPanelListsEveryMissionAndResets()
    {
        Open();
        // generateDebugStory fills the panel with 145 children, and OnDebug toggles the panel. A
        // debug button's click loads street.
        Run("send GameEntry OnDebug", "send GameEntry generateDebugStory");
        Assert.Equal(145, GameObject.Find("DebugPanel").transform.children.Count);
        Run("send GameEntry OnDebug");
        Assert.False(Shown("DebugPanel"));
        Run("send GameEntry OnDebug", "send DebugMapButton(Clone) OnClick");
        Assert.Equal("street", Application.loadedLevelName);
        Run("key Escape");

        // The saved cash of 70 is wiped by OnDebugReset, which also sets Engine.quit.
        Config.cash = 70;
        Setting.save();
        Run("send GameEntry OnDebugReset");
        Assert.Equal(0, Config.cash);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void HoldingTheRateButtonFourSecondsGrants100CashAnd5Gold()
    {
        // Releasing at 3 seconds cancels the hold, so the second press must last 4 seconds on its
        // own. The reward is granted once, and 5 more seconds of holding add nothing.
        Open();
        Run("send GameEntry OnPressRateBtn", "wait 3", "send GameEntry OnReleaseRateBtn", "send GameEntry OnPressRateBtn", "wait 3");
        Assert.Equal(0, Config.cash);
        Run("wait 1");
        Assert.Equal((100, 5), (Config.cash, Config.gold));
        Assert.Equal("Cash 100  Gold 5", Label("TopBar"));
        Run("wait 5");
        Assert.Equal(100, Config.cash);
    }

    [Fact]
    public void APaymentRefreshesTheTopBar()
    {
        // OnPaySuccess redraws the top bar from Config, so a gold change made outside the map
        // shows up.
        Config.tutorialsState = 49;
        Open();
        Config.gold = 30;
        Run("send GameEntry OnPaySuccess");
        Assert.Equal("Cash 0  Gold 30", Label("TopBar"));
    }

    [Fact]
    public void EscapeOnTheMapSaves()
    {
        // Escape on the map saves before leaving. Reloading keeps cash 42, and the file stores the
        // configuration as a JSON string, hence the escaped quotes.
        Open();
        Config.cash = 42;
        Run("key Escape");
        Setting.refreshGameSetting();
        Assert.Equal(42, Config.cash);
        Assert.Contains("\\\"cash\\\":42", File.ReadAllText("PlayerPrefs.json"));
    }

    [Fact]
    public void EquippingAutomaticallyTakesOnlyAnOwnedWeapon()
    {
        // tryEquipAutomatic equips only a weapon the player owns. 20016 is not owned, so 20001
        // stays equipped until the owned 20006 is offered.
        Config.weapons = Config.weapons.Append(new UserWeapon { id = "20006", own = true }).ToArray();
        Open();
        GameEntry entry = Get<GameEntry>("GameEntry");
        entry.tryEquipAutomatic(new WeaponConfiguration.ShopItem { id = "20016" });
        Assert.Equal("20001", Config.equipedWeaponId);
        entry.tryEquipAutomatic(new WeaponConfiguration.ShopItem { id = "20006" });
        Assert.Equal("20006", Config.equipedWeaponId);
    }

    [Fact]
    public void PlayIsReportedToAnalytics()
    {
        // Console output is captured around ClickPlay and restored before the check, because the
        // analytics line is looked for in that captured text.
        Open();
        StringWriter output = new StringWriter();
        TextWriter standard = Console.Out;
        Console.SetOut(output);
        Run("send GameEntry ClickPlay");
        Console.SetOut(standard);
        Assert.Contains("Analytics: UI, Click UI, Play, 0", output.ToString());
    }
}
