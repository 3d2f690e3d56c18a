using UnityEngine;

/// <summary>
/// The blood splashed over the HUD.
/// </summary>
public class SplashBloodController : MonoBehaviour
{
    public GameObject blood;

    public void SplashBlood()
    {
        blood.SetActive(true);
    }
}
