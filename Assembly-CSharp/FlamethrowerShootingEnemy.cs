/*
 * Each frame this asks FlamethrowerShooting.Flame to look left for a target on the "Player" layer
 * within a range picked once at start, and copies the result to the animator's isShooting flag.
 * The nextFire field is passed by reference, so Flame keeps this unit's damage timer here between
 * frames.
 */
using UnityEngine;

public class FlamethrowerShootingEnemy : MonoBehaviour
{
	[SerializeField]
	public float minShootDist;

	[SerializeField]
	public float maxShootDist;

	private float nextFire;

	[SerializeField]
	[Header("Interval between Flamethrower's damage")]
	public float fireRate;

	[SerializeField]
	public Transform shootOffset;

	[SerializeField]
	[HideInInspector]
	public bool isShooting;

	[SerializeField]
	[HideInInspector]
	public float shootDist;

	private Animator myAnimator;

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
		// The float overload of Random.Range includes both ends, so with 3 and 5 the range is some
		// value from 3 to 5, fixed for this unit's life.
		shootDist = Random.Range(minShootDist, maxShootDist);
	}

	private void Update()
	{
		// Vector2.left and the "Player" layer mirror the right-facing, "Enemy"-seeking call in
		// FlamethrowerShooting.
		isShooting = FlamethrowerShooting.Flame(shootOffset, Vector2.left, shootDist, "Player", flameThrowerPS, flameThrowerDamageEffectAndSound, fireRate, ref nextFire);
		myAnimator.SetBool("isShooting", isShooting);
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
	}
}
