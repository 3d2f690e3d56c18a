using UnityEngine;

/// <summary>
/// Shows whether the online reward's countdown has run out.
/// </summary>
public class OnlineRewardsViewController : MonoBehaviour
{
    public TopBarLogic topBarLogic;
    public GameEntry gameEntry;

    public void updateData()
    {
        GetComponent<TextMesh>().text = CountdownTimer.IsEnd() ? "Online reward ready" : "Online reward counting down";
    }
}
