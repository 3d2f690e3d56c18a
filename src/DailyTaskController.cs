/*
 * Keeps one day's task list and answers two questions about it: whether every task's reward has
 * been collected, and whether a finished task is still waiting for its reward.
 */
using System;

/// <summary>
/// The day's tasks, started afresh by GameZomSetting.checkTime().
/// </summary>
[Serializable]
public class DailyTaskController
{
    [Serializable]
    public class DailyTask
    {
        public string name;
        public int progress;
        public int target;
        public bool collected;
    }

    public string day = "";
    public DailyTask[] tasks = new DailyTask[0];

    public bool isAllCollect()
    {
        // With no tasks, as in a new default instance, TrueForAll returns true, so an empty list
        // counts as all collected.
        return Array.TrueForAll(tasks, t => t.collected);
    }

    public bool hasCompletedMissionButNotGetReward()
    {
        // A task counts as finished once progress reaches or passes its target, so progress 4
        // against target 3 with collected false makes this true.
        return Array.Exists(tasks, t => t.progress >= t.target && !t.collected);
    }
}
