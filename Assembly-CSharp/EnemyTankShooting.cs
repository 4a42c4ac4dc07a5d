/*
 * An enemy tank's machine gun and cannon share one target and one isShooting flag, but each keeps
 * its own cooldown. Both cooldowns go to TankShooting.Ready by ref, which lets it update
 * machinegunNextFire and tankGunNextFire. Machine-gun damage lands at once. A cannon shot switches
 * on its flash and runs TankShooting.CannonHit as a coroutine. CannonHit receives the target,
 * damage, flash object, explosion prefab and hit offset.
 */
using System.Collections;
using UnityEngine;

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
    float shootDist;

    private Animator myAnimator;
    public GameObject machinegunFireAnimation;
    public GameObject tankCannonFireAnimation;
    public Transform tankcannonHitOffset;

    public GameObject ArtilleryExplosion01;

    Health target;

    void Awake()
    {
        myAnimator = GetComponent<Animator>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Drawn once per tank, so tanks of one prefab halt at different ranges.
        shootDist = Random.Range(minShootDist, maxShootDist);
    }

    /// <summary>
    /// The guns' part of Update: a living player unit ahead within shootDist stops the tank
    /// (EnemyTankMovement) and is fired at.
    /// </summary>
    void UpdateGuns()
    {
        target = myAnimator.GetBool("isDead") ? null : Health.Target(shootOffset.position, Vector2.left, shootDist, LayerMask.GetMask("Player"));
        isShooting = target != null;
        // The machine-gun flash stays on for as long as there is a target, not once per shot.
        machinegunFireAnimation.SetActive(isShooting);
        if (isShooting && TankShooting.Ready(ref machinegunNextFire, machinegunFireRate))
        {
            Shoot();
        }
        if (isShooting && TankShooting.Ready(ref tankGunNextFire, tankGunFireRate))
        {
            TankShoot();
        }
    }

    void Shoot()
    {
        target.TakeDamage(machinegunDamage);
    }

    void TankShoot()
    {
        // Only switched on here; the flash object is handed to CannonHit with the rest.
        tankCannonFireAnimation.SetActive(true);
        StartCoroutine(WaitBeforeSpawningExplosion());
    }

    IEnumerator WaitBeforeSpawningExplosion()
    {
        // Returns CannonHit's enumerator directly. The arguments, including this frame's target,
        // are fixed when StartCoroutine calls this method.
        return TankShooting.CannonHit(target, tankGunDamage, tankCannonFireAnimation, ArtilleryExplosion01, tankcannonHitOffset);
    }

}
