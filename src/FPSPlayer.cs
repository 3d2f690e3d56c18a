using System;
using UnityEngine;

/// <summary>
/// The player's body in a mission: hit points, proof points and aiming.
/// </summary>
public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100f;
    public float maximumHitPoints = 100f;
    public float currentMaxmumProofPoints;
    public float damageHasReceived;
    public bool isAiming;
    public PlayerPropsManager playerPropsManager;

    public bool IsHpFull()
    {
        return hitPoints >= maximumHitPoints;
    }

    /// <summary>
    /// Heals up to the maximum and shows the new health in the HUD.
    /// </summary>
    public void HealPlayer(int amount)
    {
        hitPoints = Math.Min(hitPoints + amount, maximumHitPoints);
        playerPropsManager.OnUpdateHP(hitPoints / maximumHitPoints, 0f);
    }

    public void OnAim()
    {
        isAiming = !isAiming;
    }
}
