/*
 * Works on GameZomSetting, mostly without opening a scene: a new player's starting values, what
 * survives a save and reload, the daily-task day change, and the level history behind
 * backLastLevel.
 */
using System;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    [Fact]
    public void ANewPlayerStartsWithAFewOfEachItemAndKeepsWhatIsSaved()
    {
        Assert.Equal((1, true, true), (Config.tutorialsState, Config.isSoundOn, Config.isMusicOn));
        Assert.Equal(3, Setting.GetPackItem(Setting.weaponConfiguration.headLargen.id).num);
        Assert.Null(Setting.GetPackItem("unknown"));
        Assert.False(Setting.weaponWithId("20016").hasWeapon());

        // purchaseSingleResource saves, so the reload brings back the state as of that call: cash
        // 30 rather than the unsaved 0, along with the item count, failTimes and the new-weapon
        // flag.
        Setting.GetPackItem("timeFreeze").num = 1;
        Setting.failTimes = 2;
        Config.weapons[0].isNew = true;
        Setting.purchaseSingleResource(new Resource { cash = 30, gold = 4 });
        Config.cash = 0;
        Setting.refreshGameSetting();
        Assert.Equal((1, 2, 30, 4), (Setting.GetPackItem("timeFreeze").num, Setting.failTimes, Config.cash, Config.gold));
        Assert.True(Setting.hasNewWeapon());
        Assert.True(Setting.weaponWithId("20001").hasWeapon());
    }

    [Fact]
    public void ANewDayStartsNewTasks()
    {
        // checkTime keeps task progress on the same day. Once the stored day is in the past, it
        // resets progress and stores today as yyyy-MM-dd.
        Setting.checkTime();
        Assert.False(Setting.dailyTaskController.isAllCollect());
        Setting.dailyTaskController.tasks[0].progress = 3;
        Assert.True(Setting.dailyTaskController.hasCompletedMissionButNotGetReward());
        Setting.checkTime();
        Assert.Equal(3, Setting.dailyTaskController.tasks[0].progress);

        Array.ForEach(Setting.dailyTaskController.tasks, t => t.collected = true);
        Assert.True(Setting.dailyTaskController.isAllCollect());
        Assert.False(Setting.dailyTaskController.hasCompletedMissionButNotGetReward());
        Setting.dailyTaskController.day = "2000-01-01";
        Setting.checkTime();
        Assert.Equal(0, Setting.dailyTaskController.tasks[0].progress);
        Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), Setting.dailyTaskController.day);
    }

    [Fact]
    public void BackLastLevelReturnsThroughTheLevelsLeftThenQuits()
    {
        Open();
        Run("send GameEntry OnShop");
        // One frame runs after the async load before Escape. Escape then walks back from slot to
        // shop to map, and backLastLevel with no level left sets Engine.quit.
        LevelController.GetInstance().loadLevelAsync("slot");
        Engine.Frame();
        Run("key Escape");
        Assert.Equal("shop", Application.loadedLevelName);
        Run("key Escape");
        Assert.Equal("map", Application.loadedLevelName);
        Assert.False(Engine.quit);
        LevelController.GetInstance().backLastLevel();
        Assert.True(Engine.quit);
    }
}
