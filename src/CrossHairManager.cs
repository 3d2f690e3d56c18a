using UnityEngine;

/// <summary>
/// The HUD's cross hair.
/// </summary>
public class CrossHairManager : MonoBehaviour
{
}
