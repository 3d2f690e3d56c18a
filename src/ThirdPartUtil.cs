using UnityEngine;

/// <summary>
/// Stand-in for the analytics service, which is not reached here: an event is only logged.
/// </summary>
public class ThirdPartUtil
{
    public static void GoogleAnalyticsEvent(string category, string action, string label, long value)
    {
        Debug.Log("Analytics: " + category + ", " + action + ", " + label + ", " + value);
    }
}
