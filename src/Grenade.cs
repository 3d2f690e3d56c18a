using UnityEngine;

/// <summary>
/// A thrown grenade; throwRange is how far a throw is aimed at a zombie.
/// </summary>
public class Grenade : MonoBehaviour
{
    public static float throwRange = 30f;
    public float damage;
}
