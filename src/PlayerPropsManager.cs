/*
 * Player-side hub that forwards input and HUD updates to the weapons, mouse-look and sniper UI
 * components, and runs the consumable items: health, grenades, zombie lures, time freeze and head
 * enlarging. Every item first checks a shared 0.5-second cooldown and, for pack items, a positive
 * count in the settings pack, then decrements that count and saves. Effects on zombies are
 * published as headLargenRate, zombieMotionSpeed and zombieAttractTarget, and the Action
 * properties tell listeners when these change. Timed effects end through coroutines, and Update
 * eases headLargenRate toward its goal. Start must run before any item is used, because it caches
 * the settings and the player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerPropsManager : MonoBehaviour, IPlayerState, IZombieEnvironment
{
    /// <summary>
    /// Length in world units of the forward probe in findEmptyPosition, and the distance at which a
    /// lure is placed when nothing blocks that probe.
    /// </summary>
    private const float THROW_ZOMBIE_TARGET_START_DISTANCE = 8f;
    private const float THROW_ZOMBIE_TARGET_ANGLE = 20f;
    public bool isHeadLarge;
    public Action lockUserBehaviourHandle;
    public ScoreViewController scoreViewController;
    public SmoothMouseLook smoothMouseLook;
    public PlayerWeapons playerWeapons;
    public FPSPlayer fPSPlayer;
    public SnipUIManager snipUIManager;
    public bool continueLerpView;
    public bool debugSuccess;
    /// <summary>
    /// Shared cooldown stamp. Every item method needs at least 0.5 seconds since this value and
    /// sets it on use, so using one item briefly blocks all the others too.
    /// </summary>
    public float lastUseItemTime;
    public AudioSource audioSource;
    public AudioClip addHpAudio;
    public AudioClip timeFreezeAudio;
    public AudioClip headLargenAudio;
    public AudioClip zombieAttractTargetAudio;
    public AudioSource musicSource;
    public AudioSource missionEffectSource;
    public AudioSource headShootSource;
    public AudioClip[] scenMusic;
    public GameObject hitSparkEffect;
    public GameObject smallbloodEffect;
    public GameObject middlebloddEffect;
    public GameObject bigbloodEffect;
    private bool _lockUserBehaviour;
    /// <summary>
    /// Amount passed to HealPlayer for each health item used.
    /// </summary>
    public int healthRecoverPoint = 100;
    /// <summary>
    /// Cached in Start from the first FPSPlayer among this object's children; the damage queries
    /// and the grenade spawn points read it.
    /// </summary>
    private FPSPlayer player;
    private float lastBurnTime;
    private float lastAtmTime;
    /// <summary>
    /// Settings singleton cached in Start; item ids and pack counts are read through it, and it is
    /// saved after each decrement.
    /// </summary>
    private GameZomSetting setting;
    /// <summary>
    /// Seconds of scaled time until the head-enlarge flag is cleared; timeFreezeDuration plays the
    /// same role for the zombie slowdown.
    /// </summary>
    public float headLargenTime = 10f;
    public float timeFreezeDuration = 10f;

    /// <summary>
    /// Throttles a sound to once per more than 5 seconds and claims the slot when it answers true.
    /// Because the stamp starts at 0, a call at Time.time 3 returns false. A call at 10 returns
    /// true and stores 10, a call at 14 returns false, and a call at 15.1 returns true again.
    /// </summary>
    public bool canAtmSound()
    {
        if (Time.time - this.lastAtmTime > 5f)
        {
            this.lastAtmTime = Time.time;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same throttle as canAtmSound with a 2-second gap: after a true answer at 20, the next true
    /// answer comes only after 22.
    /// </summary>
    public bool canGetBurnSound()
    {
        if (Time.time - this.lastBurnTime > 2f)
        {
            this.lastBurnTime = Time.time;
            return true;
        }
        return false;
    }

    public int currentAmmo()
    {
        return this.playerWeapons.currentAmmo();
    }

    /// <summary>
    /// Finds where to drop a lure: straight ahead of the player along the ground plane, stopped by
    /// world geometry. The result is the wall hit point, or the point 8 units ahead when nothing is
    /// in the way.
    /// </summary>
    private Vector3 findEmptyPosition()
    {
        FPSPlayer player = base.transform.GetComponentInChildren<FPSPlayer>();
        Vector3 direction = (player.transform.rotation * new Vector3(0f, 0f, 1f));
        // Dropping y keeps the probe horizontal whatever the pitch. When the player looks straight
        // up or down, the flattened vector is zero, normalizes to zero, and the method returns the
        // player's own position.
        direction.y = 0f;
        direction = direction.normalized;
        Debug.Log("director:" + direction);
        Ray ray = new Ray(player.transform.position, direction);
        // Only the World Collision layer is tested, so zombies and props never stop the probe.
        if (Physics.Raycast(ray, out RaycastHit hitInfo, THROW_ZOMBIE_TARGET_START_DISTANCE, 1 << LayerMask.NameToLayer("World Collision")))
        {
            Debug.Log("HERE11111");
            return hitInfo.point;
        }
        Debug.Log("HERE22222");
        return player.transform.position + (direction * THROW_ZOMBIE_TARGET_START_DISTANCE);
    }

    /// <summary>
    /// Gives the damage taken as a percentage of hit points plus proof points. The int cast drops
    /// any fraction.
    /// </summary>
    public int getDamageReceiveRate()
    {
        return (int) ((this.player.damageHasReceived / (this.player.maximumHitPoints + this.player.currentMaxmumProofPoints)) * 100f);
    }

    public int getHp()
    {
        return (int) this.player.hitPoints;
    }

    public void GotHurt(float angle)
    {
        this.snipUIManager.GotHurt(angle);
    }

    /// <summary>
    /// Needs the shared cooldown to have passed and at least one health item in the pack. When HP
    /// is already full nothing happens: no sound plays, no item is spent and the cooldown stamp
    /// stays as it was.
    /// </summary>
    public void healthRecover()
    {
        if ((((Time.time - this.lastUseItemTime) >= 0.5f) && (this.setting.GetPackItem(this.setting.weaponConfiguration.healthRecover.id) != null)) && (this.setting.GetPackItem(this.setting.weaponConfiguration.healthRecover.id).num > 0))
        {
            FPSPlayer player = base.transform.GetComponentInChildren<FPSPlayer>();
            if (!player.IsHpFull())
            {
                if (GameZomSetting.GetInstance().playerConfiguration.isSoundOn)
                {
                    this.audioSource.PlayOneShot(this.addHpAudio);
                }
                this.lastUseItemTime = Time.time;
                player.HealPlayer(this.healthRecoverPoint);
                UserPack.PackItem item = this.setting.GetPackItem(this.setting.weaponConfiguration.healthRecover.id);
                // The pack entry is changed in place and then written out by save, so the count
                // persists.
                item.num--;
                this.setting.save();
            }
        }
    }

    /// <summary>
    /// Reports whether any object tagged Zombie lies inside a square of 0.5 units either side of
    /// the given point. The Vector2's y is compared against world z, and height is ignored.
    /// </summary>
    private bool isPositionInZombieRange(Vector2 position)
    {
        float minDistance = 0.5f;
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        Debug.Log("Checking zombies:" + zombies.Length);
        List<GameObject> zomList = new List<GameObject>(zombies);
        List<GameObject> shouldRemoveList = new List<GameObject>();
        foreach (GameObject go in zomList)
        {
            // Both edges count as inside. A zombie at (3, 0, 4) checked against (3.4, 4.5) gives
            // offsets of 0.4 and 0.5, so it stays in the list and the result is true.
            if ((Mathf.Abs(go.transform.position.x - position.x) <= minDistance) && (Mathf.Abs(go.transform.position.z - position.y) <= minDistance))
            {
                continue;
            }
            shouldRemoveList.Add(go);
        }
        foreach (GameObject go in shouldRemoveList)
        {
            zomList.Remove(go);
        }
        return (zomList.Count > 0);
    }

    public void OnAim()
    {
        this.fPSPlayer.OnAim();
    }

    public void OnChangeWeapon(string name)
    {
        this.snipUIManager.OnChangeWeapon(name);
    }

    /// <summary>
    /// Undoes OnPause: restores normal time flow and brings the music back to volume 0.8.
    /// </summary>
    public void OnContinue()
    {
        Time.timeScale = 1f;
        this.musicSource.volume = 0.8f;
    }

    public void OnGameExit()
    {
        this.playerWeapons.saveWeaponAmmo();
    }

    public void OnHurt(int hp)
    {
        this.snipUIManager.OnHurt(hp);
    }

    /// <summary>
    /// With timeScale at 0, Time.time and WaitForSeconds stop too, so item cooldowns and the head
    /// and freeze timers wait until OnContinue sets the scale back to 1.
    /// </summary>
    public void OnPause()
    {
        Debug.Log(("OnPause:" + Time.timeScale) + ",gameobject name==" + base.gameObject.name);
        Time.timeScale = 0f;
        this.musicSource.volume = 0f;
    }

    public void OnReload()
    {
        this.playerWeapons.OnReload();
    }

    public void OnStartFire()
    {
        this.playerWeapons.OnStartFire();
    }

    public void OnStopFire()
    {
        this.playerWeapons.OnStopFire();
    }

    public void OnSwipWeapon()
    {
        this.playerWeapons.OnSwapWeapon();
    }

    public void OnUpdateAmmo(int ammo, int max, bool isInfinity, bool hasGoldenClip)
    {
        if (this.snipUIManager != null)
        {
            this.snipUIManager.OnUpdateAmmo(ammo, max, isInfinity, hasGoldenClip);
        }
    }

    public void OnUpdateHP(float healthRate, float proofRate)
    {
        if (this.snipUIManager != null)
        {
            this.snipUIManager.OnUpdateHp(healthRate, proofRate);
        }
    }

    public void OnUpdateOil(float ammo, bool hasGoldenClip)
    {
        if (this.snipUIManager != null)
        {
            this.snipUIManager.OnUpdateOil(ammo, hasGoldenClip);
        }
    }

    public void OnUpdateSensitivity()
    {
        this.smoothMouseLook.OnUpdateSensitivity();
    }

    public void OnUpdateWeapon(string name)
    {
        if (this.snipUIManager != null)
        {
            this.snipUIManager.OnUpdateWeapon(name);
        }
    }

    public void OnUpdateWeaponFireRate(float fireRate)
    {
        Debug.Log("updateWeaponFireRate:" + fireRate);
        if (this.snipUIManager != null)
        {
            this.snipUIManager.OnChangeFireRate(fireRate);
        }
    }

    /// <summary>
    /// Clearing the target is what lets throwZombieAttracTarget and throwSelfDestructTarget place a
    /// new one, since both require it to be null.
    /// </summary>
    public void OnZombieAttractTargetDie()
    {
        this.zombieAttractTarget = null;
        if (this.updateZombieTargetHandle != null)
        {
            this.updateZombieTargetHandle();
        }
    }

    /// <summary>
    /// The clip is loaded from Resources on each call; nothing plays when sound is off in the
    /// player settings.
    /// </summary>
    private void playFailSound()
    {
        if (GameZomSetting.GetInstance().playerConfiguration.isSoundOn)
        {
            this.missionEffectSource.PlayOneShot(Resources.Load("audio/fail", typeof(AudioClip)) as AudioClip);
        }
    }

    private void playSuccessSound()
    {
        if (GameZomSetting.GetInstance().playerConfiguration.isSoundOn)
        {
            this.missionEffectSource.PlayOneShot(Resources.Load("audio/success", typeof(AudioClip)) as AudioClip);
        }
    }

    /// <summary>
    /// Ends the head effect after headLargenTime. Update then shrinks headLargenRate from 1.7 to 1
    /// at 1 per second, which takes 0.7 seconds.
    /// </summary>
    private IEnumerator recoverZombieHeadLarger()
    {
        yield return new WaitForSeconds(headLargenTime);
        this.isHeadLarge = false;
    }

    /// <summary>
    /// Restores normal zombie speed after timeFreezeDuration, then notifies listeners so they pick
    /// up the new value.
    /// </summary>
    private IEnumerator recoverZombieMotionSpeed()
    {
        yield return new WaitForSeconds(timeFreezeDuration);
        this.zombieMotionSpeed = 1f;
        if (this.updatezombieMotionSpeedHandle != null)
        {
            this.updatezombieMotionSpeedHandle();
        }
    }

    public void setHealthText(float hp)
    {
    }

    public void ShowBit()
    {
        this.snipUIManager.ShowBit();
    }

    public void ShowClaw(bool isLeft)
    {
        this.snipUIManager.ShowClaw(isLeft);
    }

    /// <summary>
    /// Ends play on screen: touch input is disabled, the crosshair and weapon are hidden, and the
    /// fail sign and sound are shown. ShowSuccessEffect does the same with the success sign and
    /// sound.
    /// </summary>
    public void ShowFailEffect()
    {
        this.snipUIManager.setTouchDisable();
        this.snipUIManager.ShowFailedSignObject();
        this.snipUIManager.crossHairManager.gameObject.SetActive(false);
        this.playerWeapons.hideWeaponAnimational();
        this.playFailSound();
    }

    public void showMissionWords(string[] words)
    {
        this.snipUIManager.showMissionWords(words);
    }

    public void ShowSuccessEffect()
    {
        this.snipUIManager.setTouchDisable();
        this.snipUIManager.ShowSuccessSignObject();
        this.snipUIManager.crossHairManager.gameObject.SetActive(false);
        this.playerWeapons.hideWeaponAnimational();
        this.playSuccessSound();
    }

    public void showWarningWord(string word)
    {
        this.snipUIManager.showWarningWord(word);
    }

    /// <summary>
    /// The SplashBloodController is looked up on the sniper UI manager's own GameObject.
    /// </summary>
    public void SplashBlood()
    {
        this.snipUIManager.GetComponent<SplashBloodController>().SplashBlood();
    }

    /// <summary>
    /// Sets lockUserBehaviour through its property, so lockUserBehaviourHandle already fires here
    /// if it is assigned.
    /// </summary>
    private void Start()
    {
        this.zombieMotionSpeed = 1f;
        this.setting = GameZomSetting.GetInstance();
        this.headLargenRate = 1f;
        this.isHeadLarge = false;
        this.lockUserBehaviour = false;
        this.player = base.transform.GetComponentInChildren<FPSPlayer>();
        this.lastUseItemTime = 0f;
        this.updateMusicState();
        // Random.Range with int arguments excludes the upper bound, so any index of scenMusic can
        // be picked. The array must hold at least one clip.
        this.musicSource.clip = this.scenMusic[UnityEngine.Random.Range(0, this.scenMusic.Length)];
        this.updateMusicState();
    }

    /// <summary>
    /// Spends one burn grenade and saves before spawning it, so the count drops even if the throw
    /// itself fails. The grenade is aimed at a zombie when one lies on the weapon's forward line;
    /// otherwise it is launched forward in a fixed arc.
    /// </summary>
    public void throwBurnGrenade()
    {
        if ((((Time.time - this.lastUseItemTime) >= 0.5f) && (this.setting.GetPackItem(this.setting.weaponConfiguration.burnGrenade.id) != null)) && (this.setting.GetPackItem(this.setting.weaponConfiguration.burnGrenade.id).num > 0))
        {
            this.lastUseItemTime = Time.time;
            UserPack.PackItem item = this.setting.GetPackItem(this.setting.weaponConfiguration.burnGrenade.id);
            item.num--;
            this.setting.save();
            // Spawn point is 1 unit to the player's right and 1 unit up in the player's local
            // frame, with a random spin.
            GameObject burnGrenade = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/grenades_3"), this.player.transform.position + (this.player.transform.rotation * new Vector3(1f, 1f, 0f)), UnityEngine.Random.rotation);
            burnGrenade.GetComponent<BurnGrenade>().damage = this.setting.weaponConfiguration.burnGrenade.damage;
            burnGrenade.SetActive(true);
            GameObject fpsWeapons = GameObject.Find("FPS Weapons");
            if (fpsWeapons == null)
            {
                Debug.LogError("cannot find BoxColliderect");
            }
            // Cast from the "FPS Weapons" object along its forward axis, reaching
            // Grenade.throwRange, against the Zombie layer only.
            Ray forwardRay = new Ray(fpsWeapons.transform.position, fpsWeapons.transform.rotation * new Vector3(0f, 0f, Grenade.throwRange));
            if (Physics.Raycast(forwardRay, out RaycastHit hitInfo, Grenade.throwRange, 1 << LayerMask.NameToLayer("Zombie")))
            {
                Vector3 selfPosition = burnGrenade.transform.position;
                Vector3 zombiePosition = hitInfo.collider.gameObject.transform.position;
                float deltaTime = 0.5f;
                float deltaX = selfPosition.x - zombiePosition.x;
                float deltaY = selfPosition.y - zombiePosition.y;
                float deltaZ = selfPosition.z - zombiePosition.z;
                // The pull scales with the offset to the zombie's origin: each axis gets -200
                // times the offset. With the grenade at x 0 and the zombie at x 10, forceX is
                // 2000. The vertical part is 250 minus 200 times the height difference, so a
                // grenade 1 unit above gets 50.
                float forceX = ((-100f * deltaX) / deltaTime);
                float forceZ = ((-100f * deltaZ) / deltaTime);
                burnGrenade.GetComponent<Rigidbody>().AddForceAtPosition(new Vector3(forceX, (500f * deltaTime) - ((100f * deltaY) / deltaTime), forceZ), selfPosition);
            }
            else
            {
                Vector3 forceRelative = new Vector3(0f, 300f, 2000f);
                // Fallback lob. With the weapon at height 1: sqrt(0.09·100 + 120) is about 11.36,
                // so finalHeight is about 0.3 + 1.136 = 1.436. That makes the local sideways force
                // about -34.8, next to 300 up and 2000 forward, all rotated by the weapon's
                // rotation.
                float finalHeight = (forceRelative.y * 0.001f) + (Mathf.Sqrt(Mathf.Pow(0.01f * forceRelative.y, 2f) + (20f * ((5f + fpsWeapons.transform.position.y) - 0f))) / 10f);
                forceRelative.x = (-1f / finalHeight) / 0.02f;
                Vector3 force = fpsWeapons.transform.rotation * forceRelative;
                Debug.Log(("orignalF :" + forceRelative.x) + " " + finalHeight);
                burnGrenade.GetComponent<Rigidbody>().AddForce(force);
            }
        }
    }

    /// <summary>
    /// Same flow and force numbers as throwBurnGrenade, but with the high grenade's pack entry,
    /// prefab and damage.
    /// </summary>
    public void throwHighGrenade()
    {
        if ((((Time.time - this.lastUseItemTime) >= 0.5f) && (this.setting.GetPackItem(this.setting.weaponConfiguration.highGrenade.id) != null)) && (this.setting.GetPackItem(this.setting.weaponConfiguration.highGrenade.id).num > 0))
        {
            this.lastUseItemTime = Time.time;
            UserPack.PackItem item = this.setting.GetPackItem(this.setting.weaponConfiguration.highGrenade.id);
            item.num--;
            this.setting.save();
            GameObject highGrenade = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/grenades_2"), this.player.transform.position + (this.player.transform.rotation * new Vector3(1f, 1f, 0f)), UnityEngine.Random.rotation);
            highGrenade.GetComponent<HighGrenade>().damage = this.setting.weaponConfiguration.highGrenade.damage;
            highGrenade.SetActive(true);
            GameObject fpsWeapons = GameObject.Find("FPS Weapons");
            if (fpsWeapons == null)
            {
                Debug.LogError("cannot find BoxColliderect");
            }
            Ray forwardRay = new Ray(fpsWeapons.transform.position, fpsWeapons.transform.rotation * new Vector3(0f, 0f, Grenade.throwRange));
            if (Physics.Raycast(forwardRay, out RaycastHit hitInfo, Grenade.throwRange, 1 << LayerMask.NameToLayer("Zombie")))
            {
                Vector3 selfPosition = highGrenade.transform.position;
                Vector3 zombiePosition = hitInfo.collider.gameObject.transform.position;
                float deltaTime = 0.5f;
                float deltaX = selfPosition.x - zombiePosition.x;
                float deltaY = selfPosition.y - zombiePosition.y;
                float deltaZ = selfPosition.z - zombiePosition.z;
                float forceX = ((-100f * deltaX) / deltaTime);
                float forceZ = ((-100f * deltaZ) / deltaTime);
                highGrenade.GetComponent<Rigidbody>().AddForceAtPosition(new Vector3(forceX, (500f * deltaTime) - ((100f * deltaY) / deltaTime), forceZ), selfPosition);
            }
            else
            {
                Vector3 forceRelative = new Vector3(0f, 300f, 2000f);
                float finalHeight = (forceRelative.y * 0.001f) + (Mathf.Sqrt(Mathf.Pow(0.01f * forceRelative.y, 2f) + (20f * ((5f + fpsWeapons.transform.position.y) - 0f))) / 10f);
                forceRelative.x = (-1f / finalHeight) / 0.02f;
                Vector3 force = fpsWeapons.transform.rotation * forceRelative;
                Debug.Log(("orignalF :" + forceRelative.x) + " " + finalHeight);
                highGrenade.GetComponent<Rigidbody>().AddForce(force);
            }
        }
    }

    /// <summary>
    /// Unlike the burn and high grenades, also refused while lockUserBehaviour is set, and it reads
    /// the settings through GetInstance rather than the cached field.
    /// </summary>
    public void throwNormalGrenade()
    {
        if (((Time.time - this.lastUseItemTime) >= 0.5f) && !this.lockUserBehaviour)
        {
            GameZomSetting gameSetting = GameZomSetting.GetInstance();
            if ((gameSetting.GetPackItem(gameSetting.weaponConfiguration.normalGrenade.id) != null) && (gameSetting.GetPackItem(gameSetting.weaponConfiguration.normalGrenade.id).num > 0))
            {
                this.lastUseItemTime = Time.time;
                UserPack.PackItem item = gameSetting.GetPackItem(gameSetting.weaponConfiguration.normalGrenade.id);
                item.num--;
                gameSetting.save();
                GameObject normalGrenade = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/grenades_1"), this.player.transform.position + (this.player.transform.rotation * new Vector3(1f, 1f, 0f)), UnityEngine.Random.rotation);
                normalGrenade.GetComponent<Grenade>().damage = gameSetting.weaponConfiguration.normalGrenade.damage;
                normalGrenade.SetActive(true);
                GameObject fpsWeapons = GameObject.Find("FPS Weapons");
                if (fpsWeapons == null)
                {
                    Debug.LogError("cannot find BoxColliderect");
                }
                Ray forwardRay = new Ray(fpsWeapons.transform.position, fpsWeapons.transform.rotation * new Vector3(0f, 0f, Grenade.throwRange));
                Debug.DrawRay(fpsWeapons.transform.position, (fpsWeapons.transform.rotation * new Vector3(0f, 0f, Grenade.throwRange)), UnityEngine.Color.blue, 5f);
                if (Physics.Raycast(forwardRay, out RaycastHit hitInfo, Grenade.throwRange, 1 << LayerMask.NameToLayer("Zombie")))
                {
                    Vector3 selfPosition = normalGrenade.transform.position;
                    Vector3 zombiePosition = hitInfo.collider.gameObject.transform.position;
                    float deltaTime = 0.5f;
                    float deltaX = selfPosition.x - zombiePosition.x;
                    float deltaY = selfPosition.y - zombiePosition.y;
                    float deltaZ = selfPosition.z - zombiePosition.z;
                    // Stronger aimed pull than the other grenades: -300 times each horizontal
                    // offset, so a zombie 10 units away along x gives 3000. The vertical part is
                    // 400 minus 300 times the height difference.
                    float forceX = ((-150f * deltaX) / deltaTime);
                    float forceZ = ((-150f * deltaZ) / deltaTime);
                    normalGrenade.GetComponent<Rigidbody>().AddForceAtPosition(new Vector3(forceX, (800f * deltaTime) - ((150f * deltaY) / deltaTime), forceZ), selfPosition);
                }
                else
                {
                    Vector3 forceRelative = new Vector3(0f, 30f, 2000f);
                    // Flatter fallback with only 30 upward. At weapon height 1, finalHeight is
                    // about 0.03 + 1.096 = 1.126, giving a sideways force of about -44.4.
                    float finalHeight = (forceRelative.y * 0.001f) + (Mathf.Sqrt(Mathf.Pow(0.01f * forceRelative.y, 2f) + (20f * ((5f + fpsWeapons.transform.position.y) - 0f))) / 10f);
                    forceRelative.x = (-1f / finalHeight) / 0.02f;
                    Vector3 force = fpsWeapons.transform.rotation * forceRelative;
                    Debug.Log(("orignalF :" + forceRelative.x) + " " + finalHeight);
                    normalGrenade.GetComponent<Rigidbody>().AddForce(force);
                }
            }
        }
    }

    /// <summary>
    /// Gated only by the lock, the shared cooldown and the absence of a live target; no pack count
    /// is checked or spent here.
    /// </summary>
    public void throwSelfDestructTarget()
    {
        if (!this.lockUserBehaviour && (((Time.time - this.lastUseItemTime) >= 0.5f) && (this.zombieAttractTarget == null)))
        {
            this.lastUseItemTime = Time.time;
            Vector3 emptyPositionPoint = this.findEmptyPosition();
            Debug.Log(("Find SelfDestructTarget:" + emptyPositionPoint.x) + " " + emptyPositionPoint.y);
            // Height is taken from this manager's transform minus 0.3, not from the probe point.
            Vector3 position = new Vector3(emptyPositionPoint.x, base.transform.position.y - 0.3f, emptyPositionPoint.z);
            // The spawned target faces back toward the player across the ground plane.
            GameObject model = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/SelfDestructTarget"), position, Quaternion.LookRotation(new Vector3((-position.x + base.transform.position.x), 0f, (-position.z + base.transform.position.z))));
            model.SetActive(true);
            this.zombieAttractTarget = model.GetComponent<ZombieAttractTarget>();
            this.zombieAttractTarget.mPlayerPropsManager = this;
            if (this.updateZombieTargetHandle != null)
            {
                this.updateZombieTargetHandle();
            }
        }
    }

    /// <summary>
    /// Also refused during the first second after the level loads, and while a target already
    /// exists.
    /// </summary>
    public void throwZombieAttracTarget()
    {
        if ((((((Time.time - this.lastUseItemTime) >= 0.5f) && (Time.timeSinceLevelLoad >= 1f)) && !this.lockUserBehaviour) && (this.zombieAttractTarget == null)) && ((this.setting.GetPackItem(this.setting.weaponConfiguration.zombieAttractTarget.id) != null) && (this.setting.GetPackItem(this.setting.weaponConfiguration.zombieAttractTarget.id).num > 0)))
        {
            if (GameZomSetting.GetInstance().playerConfiguration.isSoundOn)
            {
                this.audioSource.PlayOneShot(this.zombieAttractTargetAudio);
            }
            this.lastUseItemTime = Time.time;
            RaycastHit hitInfo;
            Vector3 emptyPositionPoint = this.findEmptyPosition();
            Debug.Log(("Find throwZombieAttracTarget:" + emptyPositionPoint.x) + " " + emptyPositionPoint.y);
            Vector3 point = emptyPositionPoint;
            // Drops the point onto the ground below within throwRange, lifted 0.1 units. If no
            // ground is found, the probe height is kept.
            Ray downwardRay = new Ray(point, new Vector3(0f, -1f, 0f));
            if (Physics.Raycast(downwardRay, out hitInfo, Grenade.throwRange, 1 << LayerMask.NameToLayer("World Collision")))
            {
                point = hitInfo.point + new Vector3(0f, 0.1f, 0f);
            }
            GameObject model = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/ZombieAttractTarget"), point, Quaternion.LookRotation(new Vector3((-point.x + base.transform.position.x), 0f, (-point.z + base.transform.position.z))));
            model.SetActive(true);
            this.zombieAttractTarget = model.GetComponent<ZombieAttractTarget>();
            this.zombieAttractTarget.mPlayerPropsManager = this;
            if (this.updateZombieTargetHandle != null)
            {
                this.updateZombieTargetHandle();
            }
            // The item is spent only after the target is spawned and announced.
            UserPack.PackItem item = this.setting.GetPackItem(this.setting.weaponConfiguration.zombieAttractTarget.id);
            item.num--;
            this.setting.save();
        }
    }

    /// <summary>
    /// Refused while a freeze is already running, since that leaves zombieMotionSpeed at 0.4. One
    /// use slows zombies to 0.4 for timeFreezeDuration.
    /// </summary>
    public void timeFreeze()
    {
        if (((((Time.time - this.lastUseItemTime) >= 0.5f) && !this.lockUserBehaviour) && ((this.setting.GetPackItem(this.setting.weaponConfiguration.timeFreeze.id) != null) && (this.setting.GetPackItem(this.setting.weaponConfiguration.timeFreeze.id).num > 0))) && (this.zombieMotionSpeed >= 1f))
        {
            if (GameZomSetting.GetInstance().playerConfiguration.isSoundOn)
            {
                this.audioSource.PlayOneShot(this.timeFreezeAudio);
            }
            this.lastUseItemTime = Time.time;
            // Set before the coroutine starts and before listeners are notified, so they read the
            // slowed value.
            this.zombieMotionSpeed = 0.4f;
            base.StartCoroutine(this.recoverZombieMotionSpeed());
            if (this.updatezombieMotionSpeedHandle != null)
            {
                this.updatezombieMotionSpeedHandle();
            }
            UserPack.PackItem item = this.setting.GetPackItem(this.setting.weaponConfiguration.timeFreeze.id);
            item.num--;
            this.setting.save();
        }
    }

    /// <summary>
    /// Eases headLargenRate at 1 unit per second: toward 1.7 while the effect is on, for example
    /// from 1 to 1.7 in 0.7 seconds, and back toward 1 after it ends.
    /// </summary>
    private void Update()
    {
        if (this.isHeadLarge)
        {
            this.headLargenRate = Mathf.MoveTowards(this.headLargenRate, 1.7f, Time.deltaTime * 1f);
        }
        else if (this.headLargenRate != 1f)
        {
            this.headLargenRate = Mathf.MoveTowards(this.headLargenRate, 1f, Time.deltaTime * 1f);
        }
        // Inspector toggle that fires the success effect once and then resets itself.
        if (this.debugSuccess)
        {
            this.ShowSuccessEffect();
            this.debugSuccess = false;
        }
    }

    /// <summary>
    /// Play is called only when the source is not already playing, so repeated calls don't restart
    /// the track; turning music off always stops it.
    /// </summary>
    public void updateMusicState()
    {
        if (GameZomSetting.GetInstance().playerConfiguration.isMusicOn)
        {
            if (!this.musicSource.isPlaying)
            {
                this.musicSource.Play();
            }
        }
        else
        {
            this.musicSource.Stop();
        }
    }

    public void updateWeaponAmmo()
    {
        this.playerWeapons.updateWeaponAmmo();
    }

    /// <summary>
    /// Cannot stack: refused while the head effect is already on. Starting a new timer on each use
    /// resets nothing that is already running.
    /// </summary>
    public void useHeadLargen()
    {
        if (((((Time.time - this.lastUseItemTime) >= 0.5f) && !this.lockUserBehaviour) && !this.isHeadLarge) && ((this.setting.GetPackItem(this.setting.weaponConfiguration.headLargen.id) != null) && (this.setting.GetPackItem(this.setting.weaponConfiguration.headLargen.id).num > 0)))
        {
            if (GameZomSetting.GetInstance().playerConfiguration.isSoundOn)
            {
                this.audioSource.PlayOneShot(this.headLargenAudio);
            }
            this.lastUseItemTime = Time.time;
            base.StartCoroutine(this.recoverZombieHeadLarger());
            this.isHeadLarge = true;
            UserPack.PackItem item = this.setting.GetPackItem(this.setting.weaponConfiguration.headLargen.id);
            item.num--;
            this.setting.save();
        }
    }

    public string enemyTag { get; set; }

    public float headLargenRate { get; set; }

    /// <summary>
    /// The setter notifies lockUserBehaviourHandle on every assignment, even when the value is
    /// unchanged.
    /// </summary>
    public bool lockUserBehaviour
    {
        get
        {
            return this._lockUserBehaviour;
        }
        set
        {
            this._lockUserBehaviour = value;
            if (this.lockUserBehaviourHandle != null)
            {
                this.lockUserBehaviourHandle();
            }
        }
    }

    /// <summary>
    /// Reads the manager's own transform position; assigned values are discarded.
    /// </summary>
    public Vector3 position
    {
        get
        {
            return base.transform.position;
        }
        set
        {
        }
    }

    public bool showLuckAmmo
    {
        get
        {
            return this.playerWeapons.showLuckAmmo;
        }
    }

    public Action updatezombieMotionSpeedHandle { get; set; }

    public Action updateZombieTargetHandle { get; set; }

    public ZombieAttractTarget zombieAttractTarget { get; set; }

    /// <summary>
    /// 1 is normal zombie speed and 0.4 is the frozen speed that timeFreeze sets.
    /// </summary>
    public float zombieMotionSpeed { get; set; }
}
