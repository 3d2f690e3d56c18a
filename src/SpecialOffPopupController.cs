using UnityEngine;

/// <summary>
/// The special offer popup.
/// </summary>
public class SpecialOffPopupController : MonoBehaviour
{
    public GameEntry gameEntry;

    public void updateData()
    {
        GetComponent<TextMesh>().text = "Special offer";
    }
}
