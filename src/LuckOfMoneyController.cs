using UnityEngine;

/// <summary>
/// Shows the cash and gold that luck brought the player.
/// </summary>
public class LuckOfMoneyController : MonoBehaviour
{
    public GameObject pushNotificationObject;
    public Resource resource;

    public void updateData()
    {
        GetComponent<TextMesh>().text = "Luck of money: cash " + resource.cash + ", gold " + resource.gold;
    }
}
