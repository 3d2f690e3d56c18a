using System.Collections;
using UnityEngine;

/// <summary>
/// A decoy that draws the zombies. It lasts lifeTime seconds, then reports its death and is gone.
/// </summary>
public class ZombieAttractTarget : MonoBehaviour
{
    public PlayerPropsManager mPlayerPropsManager;
    public float lifeTime = 10f;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(lifeTime);
        mPlayerPropsManager.OnZombieAttractTargetDie();
        Destroy(gameObject);
    }
}
