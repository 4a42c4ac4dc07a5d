/*
 * Runs an enemy mortar. Each frame, unless the animator's isDead flag is set, it looks left from
 * shootOffset for a Player-layer Health within a range picked once in Start. When it finds one and
 * TankShooting.Ready allows, it stores that target's position in aim and sets the FireMortar
 * trigger. MortarBulletPS sets up and plays the shared battlefield audio source.
 * WaitBeforeFiringMortar starts the Shell coroutine, which spawns mortarStrike at the stored aim
 * one second later, and OnDisable cancels any shell still waiting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MortarShooting : MonoBehaviour
{
	private void Awake()
	{
		this.myAnimator = base.GetComponent<Animator>();
	}

	private void Start()
	{
		// The range is picked once for each instance, so mortars with the same settings can open
		// fire at different distances; if minShootDist equals maxShootDist, the range is exactly
		// that value.
		this.shootDist = UnityEngine.Random.Range(this.minShootDist, this.maxShootDist);
	}

	/// <summary>
	/// A living opponent within shootDist stops the team; on its fire rate the firing clip plays,
	/// aimed at where the opponent stands, and calls MortarBulletPS and WaitBeforeFiringMortar.
	/// </summary>
	private void Update()
	{
		// A dead mortar gets no target, which also clears isShooting on the next line; the search
		// runs only leftward and only against the Player layer.
		Health target = this.myAnimator.GetBool("isDead") ? null : Health.Target(this.shootOffset.position, Vector2.left, this.shootDist, LayerMask.GetMask("Player"));
		this.isShooting = target != null;
		// nextFire is passed by reference, so TankShooting.Ready can keep the firing schedule in
		// this field from one frame to the next.
		if (this.isShooting && TankShooting.Ready(ref this.nextFire, this.fireRate))
		{
			// The target's position is captured now and used later, when WaitBeforeFiringMortar
			// starts the shell.
			this.aim = target.transform.position;
			this.myAnimator.SetTrigger("FireMortar");
		}
	}

	public void MortarBulletPS()
	{
		// These writes go through a static path to one shared audio object, so they replace
		// whatever loop, clip, pitch and volume another sound left there; pitch varies between 0.7
		// and 1 for each shot.
		global::AudioManager.BattlefieldAudioManager.battlefieldAudioData.loop = false;
		global::AudioManager.BattlefieldAudioManager.battlefieldAudioData.audioSource.clip = global::AudioManager.BattlefieldAudioManager.MortarFiringAudioClip;
		global::AudioManager.BattlefieldAudioManager.battlefieldAudioData.audioSource.pitch = UnityEngine.Random.Range(0.7f, 1f);
		global::AudioManager.BattlefieldAudioManager.battlefieldAudioData.audioSource.volume = 0.25f;
		// The source is configured even when audio is off; only the Play call depends on
		// GameManager.audioAllowed.
		if (GameManager.audioAllowed)
		{
			global::AudioManager.BattlefieldAudioManager.battlefieldAudioData.audioSource.Play();
		}
	}

	public void WaitBeforeFiringMortar()
	{
		base.StartCoroutine(this.timeBeforeMortarHitting());
	}

	private void OnDisable()
	{
		// Stopping coroutines here cancels a shell that is still in its one-second wait, so a
		// disabled mortar spawns no later strike.
		base.StopAllCoroutines();
	}

	private IEnumerator timeBeforeMortarHitting()
	{
		// aim is a Vector3 struct and is copied into the call at this moment, so the waiting shell
		// keeps this point even if aim changes before it lands.
		return MortarShooting.Shell(this.mortarStrike, this.aim);
	}

	/// <summary>
	/// The shell lands a second after it is fired, where it was aimed.
	/// </summary>
	public static IEnumerator Shell(GameObject mortarStrike, Vector3 aim)
	{
		// WaitForSeconds counts scaled time, so a lower Time.timeScale lengthens the delay before
		// the strike appears.
		yield return new WaitForSeconds(1f);
		UnityEngine.Object.Instantiate<GameObject>(mortarStrike, aim, Quaternion.identity);
	}

	public float fireRate;

	private float nextFire;

	public Transform shootOffset;

	public int damage;

	[HideInInspector]
	public bool isShooting;

	public float minShootDist;

	public float maxShootDist;

	[HideInInspector]
	public float shootDist;

	private Animator myAnimator;

	public ParticleSystem bulletPS;

	private AudioSource audioSource;

	private DigitalRuby.SoundManagerNamespace.AudioManager audioManager;

	public int audioclipIndexNumber;

	private bool closeToTrenchEnemy;

	public GameObject mortarStrike;

	private int idleBool;

	private Vector3 aim;
}
