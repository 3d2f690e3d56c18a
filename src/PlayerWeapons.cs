using System;
using UnityEngine;

/// <summary>
/// The weapons the player carries: the owned ones, starting with the equipped one. The current
/// weapon's clip holds up to clipSize of its rounds; the rest are spare. While firing, a round
/// goes every 1 / fireRate seconds. Ammo and weapon changes reach the HUD through
/// PlayerPropsManager.
/// </summary>
public class PlayerWeapons : MonoBehaviour
{
    public PlayerPropsManager playerPropsManager;
    public GameObject weaponModel;
    public int clipSize = 5;
    public float fireRate = 2f;
    public bool showLuckAmmo;
    public bool isFiring;
    private UserWeapon[] weapons;
    private int current;
    private int clip;
    private float nextFireTime;

    void Start()
    {
        PlayerConfiguration configuration = GameZomSetting.GetInstance().playerConfiguration;
        weapons = Array.FindAll(configuration.weapons, w => w.hasWeapon());
        current = Math.Max(0, Array.FindIndex(weapons, w => w.id == configuration.equipedWeaponId));
        playerPropsManager.OnUpdateWeapon(weapons[current].id);
        playerPropsManager.OnUpdateWeaponFireRate(fireRate);
        OnReload();
    }

    void Update()
    {
        if (isFiring && clip > 0 && Time.time >= nextFireTime)
        {
            nextFireTime = Time.time + 1f / fireRate;
            clip--;
            weapons[current].ammo--;
            updateWeaponAmmo();
        }
    }

    public int currentAmmo()
    {
        return clip;
    }

    public void updateWeaponAmmo()
    {
        playerPropsManager.OnUpdateAmmo(clip, weapons[current].ammo - clip, false, false);
    }

    public void OnStartFire()
    {
        isFiring = true;
    }

    public void OnStopFire()
    {
        isFiring = false;
    }

    public void OnReload()
    {
        clip = Math.Min(clipSize, weapons[current].ammo);
        updateWeaponAmmo();
    }

    public void OnSwapWeapon()
    {
        current = (current + 1) % weapons.Length;
        playerPropsManager.OnChangeWeapon(weapons[current].id);
        OnReload();
    }

    /// <summary>
    /// The rounds are kept in the player's weapons, so saving the settings keeps them.
    /// </summary>
    public void saveWeaponAmmo()
    {
        GameZomSetting.GetInstance().save();
    }

    public void hideWeaponAnimational()
    {
        weaponModel.SetActive(false);
    }
}
