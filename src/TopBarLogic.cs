using UnityEngine;

/// <summary>
/// The map's top bar: the player's cash and gold, and the loading sign while a screen opens.
/// </summary>
public class TopBarLogic : MonoBehaviour
{
    public GameObject loadingObject;

    void Start()
    {
        updateUserInfo();
    }

    public void showLoading()
    {
        loadingObject.SetActive(true);
    }

    public void updateUserInfo()
    {
        PlayerConfiguration configuration = GameZomSetting.GetInstance().playerConfiguration;
        GetComponent<TextMesh>().text = "Cash " + configuration.cash + "  Gold " + configuration.gold;
    }
}
