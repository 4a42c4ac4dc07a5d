using System.Collections;
using UnityEngine;

/// <summary>
/// Player tank fire, with separate rates and damage for the machine gun and the cannon.
/// </summary>
public class TankShooting : MonoBehaviour
{
    public float machinegunFireRate;

    public float tankGunFireRate;

    /// <summary>
    /// Each gun keeps its own next-fire time, so one gun's cooldown never delays the other.
    /// </summary>
    private float machinegunNextFire;

	private float tankGunNextFire;

    public Transform shootOffset;

	public int machinegunDamage;

    public int tankGunDamage;

    /// <summary>
    /// Public for other scripts to read at runtime; hidden from the Inspector.
    /// </summary>
    [HideInInspector]
    public bool isShooting;

    /// <summary>
    /// Keep this no greater than maxShootDist so the range stays valid.
    /// </summary>
    public float minShootDist;

    public float maxShootDist;

    private float shootDist;

    private Animator myAnimator;

    public GameObject machinegunFireAnimation;

    public GameObject tankCannonFireAnimation;

    public Transform tankcannonHitOffset;

    public GameObject ArtilleryExplosion01;

	private Health target;

	private void Awake()
	{
		myAnimator = GetComponent<Animator>();
	}

	private void Start()
	{
		shootDist = Random.Range(minShootDist, maxShootDist);
	}

	private void Update()
	{
		// A living enemy ahead within shootDist stops the tank (TankMovement) and is fired at.
		target = myAnimator.GetBool("isDead") ? null : Health.Target(shootOffset.position, Vector2.right, shootDist, LayerMask.GetMask("Enemy"));
		isShooting = target != null;
		machinegunFireAnimation.SetActive(isShooting);
		if (isShooting && Ready(ref machinegunNextFire, machinegunFireRate))
		{
			Shoot();
		}
		if (isShooting && Ready(ref tankGunNextFire, tankGunFireRate))
		{
			TankShoot();
		}
	}

	private void Shoot()
	{
		target.TakeDamage(machinegunDamage);
	}

	private void TankShoot()
	{
		tankCannonFireAnimation.SetActive(true);
		StartCoroutine(WaitBeforeSpawningExplosion());
	}

	private IEnumerator WaitBeforeSpawningExplosion()
	{
		return CannonHit(target, tankGunDamage, tankCannonFireAnimation, ArtilleryExplosion01, tankcannonHitOffset);
	}

	/// <summary>
	/// Half a second after the muzzle flash the flash goes out, the shell explodes at the hit offset
	/// and the target, if it is still there, takes the cannon's damage.
	/// </summary>
	public static IEnumerator CannonHit(Health target, int damage, GameObject flash, GameObject explosion, Transform hitOffset)
	{
		yield return new WaitForSeconds(0.5f);
		flash.SetActive(false);
		Instantiate(explosion, hitOffset.position, Quaternion.identity);
		if (target != null)
		{
			target.TakeDamage(damage);
		}
	}

	/// <summary>
	/// True once the time is past nextFire, which then moves on by one shot at fireRate shots a second.
	/// </summary>
	public static bool Ready(ref float nextFire, float fireRate)
	{
		if (Time.time <= nextFire)
		{
			return false;
		}
		nextFire = Time.time + 1f / fireRate;
		return true;
	}

}
