/*
 * Each method writes straight into one of the HUD's wired TextMesh labels or switches on one of
 * its sign objects, and nothing here hides a sign again. Several methods share a label, so the
 * last call wins: OnHurt and OnUpdateHp both write hpLabel, OnUpdateAmmo and OnUpdateOil both
 * write ammoLabel, and both word methods write wordsLabel.
 */
using UnityEngine;

/// <summary>
/// The mission's HUD: each call shows its value in a label or shows a sign.
/// </summary>
public class SnipUIManager : MonoBehaviour
{
    public CrossHairManager crossHairManager;
    public TextMesh hpLabel;
    public TextMesh ammoLabel;
    public TextMesh weaponLabel;
    public TextMesh wordsLabel;
    public GameObject hurtSign;
    public GameObject bitSign;
    public GameObject clawSign;
    public GameObject touchMask;
    public GameObject failedSign;
    public GameObject successSign;

    /// <summary>
    /// The hurt sign points to where the blow came from.
    /// </summary>
    public void GotHurt(float angle)
    {
        hurtSign.SetActive(true);
        hurtSign.GetComponent<TextMesh>().text = "Hurt from " + angle;
    }

    public void OnHurt(int hp)
    {
        hpLabel.text = "HP " + hp;
    }

    public void OnUpdateHp(float healthRate, float proofRate)
    {
        // Each rate is a fraction cut down to a whole percent, so health 0.755 and proof 0 show
        // "HP 75%  Proof 0%".
        hpLabel.text = "HP " + (int)(healthRate * 100) + "%  Proof " + (int)(proofRate * 100) + "%";
    }

    public void OnUpdateAmmo(int ammo, int max, bool isInfinity, bool hasGoldenClip)
    {
        // When isInfinity is set, both counts are ignored; otherwise ammo 3 and max 20 with a
        // golden clip show "Ammo 3/20 golden".
        ammoLabel.text = (isInfinity ? "Ammo unlimited" : "Ammo " + ammo + "/" + max) + (hasGoldenClip ? " golden" : "");
    }

    public void OnUpdateOil(float ammo, bool hasGoldenClip)
    {
        ammoLabel.text = "Oil " + ammo + (hasGoldenClip ? " golden" : "");
    }

    public void OnUpdateWeapon(string name)
    {
        weaponLabel.text = "Weapon " + name;
    }

    public void OnChangeWeapon(string name)
    {
        OnUpdateWeapon(name);
    }

    public void OnChangeFireRate(float fireRate)
    {
        // This only appends, so the rate shows only after OnUpdateWeapon has written the name, and
        // each further call adds another rate part until the label is rewritten.
        weaponLabel.text += ", fire rate " + fireRate;
    }

    public void ShowBit()
    {
        bitSign.SetActive(true);
    }

    /// <summary>
    /// The claw sign is mirrored for a blow from the left.
    /// </summary>
    public void ShowClaw(bool isLeft)
    {
        clawSign.SetActive(true);
        // An x scale of -1 flips the sign; every call sets the scale again, so a later right-side
        // claw restores 1.
        clawSign.transform.localScale = new Vector3(isLeft ? -1 : 1, 1, 1);
    }

    public void setTouchDisable()
    {
        touchMask.SetActive(true);
    }

    public void ShowFailedSignObject()
    {
        failedSign.SetActive(true);
    }

    public void ShowSuccessSignObject()
    {
        successSign.SetActive(true);
    }

    public void showMissionWords(string[] words)
    {
        wordsLabel.text = string.Join(" ", words);
    }

    public void showWarningWord(string word)
    {
        wordsLabel.text = word;
    }
}
