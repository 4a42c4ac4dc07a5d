using System.Collections;
using UnityEngine;

/// <summary>
/// Tank has two weapons, a machine gun and a cannon, each with its own rate and next-fire time.
/// </summary>
public partial class EnemyTankShooting : MonoBehaviour
{

    public float machinegunFireRate;
    public float tankGunFireRate;
    float machinegunNextFire;
    float tankGunNextFire;
    public Transform shootOffset;

    public int machinegunDamage;
    public int tankGunDamage;
    [HideInInspector]
    public bool isShooting;

    public float minShootDist;
    public float maxShootDist;
    /// <summary>
    /// Rolled once per tank between min and max, so tanks halt at varied ranges.
    /// </summary>
    float shootDist;

    private Animator myAnimator;
    public GameObject machinegunFireAnimation;
    public GameObject tankCannonFireAnimation;
    public Transform tankcannonHitOffset;

    public GameObject ArtilleryExplosion01;

    void Awake()
    {
        
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void Shoot()
    {
        
    }

    void TankShoot()
    {
       
    }

    /// <summary>
    /// Delays the cannon explosion so the impact follows the muzzle flash.
    /// </summary>
    IEnumerator WaitBeforeSpawningExplosion()
    {
        yield break;
    }

}
