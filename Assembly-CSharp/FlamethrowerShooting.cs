using UnityEngine;

/// <summary>
/// Flamethrower unit. Its fields match FlamethrowerShootingEnemy, so a change to one likely belongs
/// in the other as well.
/// </summary>
public class FlamethrowerShooting : MonoBehaviour
{
	private float nextFire;

	/// <summary>
	/// The interval between damage applications. A larger value means the flame damages less often.
	/// </summary>
	[Header("Interval between Flamethrower's damage")]
	[SerializeField]
	public float fireRate;

	[SerializeField]
	public Transform shootOffset;

	/// <summary>
	/// Hidden but still serialized, so a value saved on a prefab can carry over into play.
	/// </summary>
	[HideInInspector]
	[SerializeField]
	public bool isShooting;

	/// <summary>
	/// minShootDist and maxShootDist set the range that the hidden shootDist is meant to fall in.
	/// Keep min at or below max.
	/// </summary>
	[SerializeField]
	public float minShootDist;

	[SerializeField]
	public float maxShootDist;

	[HideInInspector]
	[SerializeField]
	public float shootDist;

	public Animator myAnimator;

	private PlayerDataHandler aobcobj = new PlayerDataHandler();

	[Header("Flame effect and prefab, shooting sound")]
	[SerializeField]
	public GameObject flameThrowerDamageEffectAndSound;

	[Header("Toggle flame particle system, which contains shooting logic")]
	[SerializeField]
	public ParticleSystem flameThrowerPS;

	[Header("Zeroing flags before the shot")]
	private bool closeToTrenchPlayer;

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
		isShooting = Flame(shootOffset, Vector2.right, shootDist, "Enemy", flameThrowerPS, flameThrowerDamageEffectAndSound, fireRate, ref nextFire);
		myAnimator.SetBool("isShooting", isShooting);
	}

	/// <summary>
	/// Shared with FlamethrowerShootingEnemy. While a living soldier on the target layer is within shootDist
	/// along direction, the flame burns; every fireRate seconds it sets that soldier on fire and
	/// spawns the flame's damage effect and sound at shootOffset. Returns whether it is shooting.
	/// </summary>
	internal static bool Flame(Transform shootOffset, Vector2 direction, float shootDist, string targetLayer, ParticleSystem flameThrowerPS, GameObject flame, float fireRate, ref float nextFire)
	{
		Health target = Health.Target(shootOffset.position, direction, shootDist, LayerMask.GetMask(targetLayer));
		if (target == null)
		{
			flameThrowerPS.Stop();
			return false;
		}
		if (!flameThrowerPS.isPlaying)
		{
			flameThrowerPS.Play();
		}
		if (Time.time > nextFire)
		{
			nextFire = Time.time + fireRate;
			target.deathByFlamethrower = true;
			Instantiate(flame, shootOffset.position, shootOffset.rotation);
		}
		return true;
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
	}
}
