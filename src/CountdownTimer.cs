using System;
using UnityEngine;

/// <summary>
/// The online reward's countdown. Its end, in seconds since 1970, is kept in PlayerPrefs.
/// </summary>
public class CountdownTimer
{
    public static bool IsEnd()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds() >= PlayerPrefs.GetInt("online_reward_end_time");
    }
}
