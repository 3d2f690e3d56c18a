/*
 * Builds one line of text from the current daily tasks in the shared settings and writes it into
 * the TextMesh on the same object.
 */
using UnityEngine;

/// <summary>
/// Shows the progress of the day's tasks.
/// </summary>
public class DailyTaskViewController : MonoBehaviour
{
    public GameEntry gameEntry;

    public void updateData()
    {
        string text = "Daily tasks";
        foreach (DailyTaskController.DailyTask task in GameZomSetting.GetInstance().dailyTaskController.tasks)
        {
            // A task named Kill zombies at 12 of 50, not yet collected, adds "; Kill zombies
            // 12/50".
            text += "; " + task.name + " " + task.progress + "/" + task.target + (task.collected ? " collected" : "");
        }
        GetComponent<TextMesh>().text = text;
    }
}
