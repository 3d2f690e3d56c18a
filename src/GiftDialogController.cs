using UnityEngine;

/// <summary>
/// A gift panel; it shows the gift type that was set before it opened.
/// </summary>
public class GiftDialogController : MonoBehaviour
{
    private static int dialogType;
    public GameEntry curGameEntry;

    public static void SetDialogType(int type)
    {
        dialogType = type;
    }

    void OnEnable()
    {
        GetComponent<TextMesh>().text = "Gift " + dialogType;
    }
}
