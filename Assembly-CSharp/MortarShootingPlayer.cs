/*
 * Runs the player-side copy of the mortar. It searches rightward from shootOffset for Enemy-layer
 * Health within a range rolled in Start, and it queues the target's position when
 * TankShooting.Ready allows. It uses the same shared audio setup as MortarShooting and reuses
 * MortarShooting.Shell for the strike, which comes one second later. Movement reads isShooting
 * from this component to hold the soldier in place while the mortar has a target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MortarShootingPlayer : MonoBehaviour
{
	private void Awake()
	{
		this.myAnimator = base.GetComponent<Animator>();
	}

	private void Start()
	{
		this.shootDist = UnityEngine.Random.Range(this.minShootDist, this.maxShootDist);
	}

	/// <summary>
	/// A living opponent within shootDist stops the team; on its fire rate the firing clip plays,
	/// aimed at where the opponent stands, and calls MortarBulletPS and WaitBeforeFiringMortar.
	/// </summary>
	private void Update()
	{
		// Only the search direction and the layer mask differ from MortarShooting.Update; the rest
		// of the firing path is the same.
		Health target = this.myAnimator.GetBool("isDead") ? null : Health.Target(this.shootOffset.position, Vector2.right, this.shootDist, LayerMask.GetMask("Enemy"));
		// Movement stops the soldier while this flag is true, so losing the target or dying lets
		// the walk check in Movement pass again.
		this.isShooting = target != null;
		if (this.isShooting && TankShooting.Ready(ref this.nextFire, this.fireRate))
		{
			this.aim = target.transform.position;
			this.myAnimator.SetTrigger("FireMortar");
		}
	}

	public void MortarBulletPS()
	{
		global::AudioManager.BattlefieldAudioManager.battlefieldAudioData.loop = false;
		global::AudioManager.BattlefieldAudioManager.battlefieldAudioData.audioSource.clip = global::AudioManager.BattlefieldAudioManager.MortarFiringAudioClip;
		global::AudioManager.BattlefieldAudioManager.battlefieldAudioData.audioSource.pitch = UnityEngine.Random.Range(0.7f, 1f);
		global::AudioManager.BattlefieldAudioManager.battlefieldAudioData.audioSource.volume = 0.25f;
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
		// A disabled mortar cancels its pending strike, because the Shell coroutine runs on this
		// component.
		base.StopAllCoroutines();
	}

	private IEnumerator timeBeforeMortarHitting()
	{
		// Shell is shared with the enemy mortar, so any change to its delay or spawn affects both
		// sides.
		return MortarShooting.Shell(this.mortarStrike, this.aim);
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
