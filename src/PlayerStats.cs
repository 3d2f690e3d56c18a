/*
 * Keeps a health value that falls by 10 whenever a collider carrying ProjectileCollider enters
 * this object's trigger, clamped at zero.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour
{
    public float health = 100f;

    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<ProjectileCollider>() != null)
        {
            this.SubtractHealth(10f);
        }
    }

    public void SubtractHealth(float amount)
    {
        this.health -= amount;
        if (this.health <= 0f)
        {
            this.health = 0f;
            Debug.LogWarning("You're Dead!");
        }
    }
}
