using UnityEngine;

/// <summary>
/// Marks a projectile that hurts the player it enters.
/// </summary>
public class ProjectileCollider : MonoBehaviour
{
}
