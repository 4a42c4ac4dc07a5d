using System.Collections;
using UnityEngine;

/// <summary>
/// Enemy tank fire, with separate rates and damage for the machine gun and the cannon.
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

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void Shoot()
	{
	}

	private void TankShoot()
	{
	}

	private IEnumerator WaitBeforeSpawningExplosion()
	{
		return null;
	}

}
