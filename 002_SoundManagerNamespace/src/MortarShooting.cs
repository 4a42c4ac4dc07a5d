using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the mortar firing sound through the shared battlefield audio source, so any other clip on
/// that source is replaced.
/// </summary>
public class MortarShooting : MonoBehaviour
{
	private void Awake()
	{
		this.myAnimator = base.GetComponent<Animator>();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Each call randomizes pitch in 0.7 to 1 at a fixed volume of 0.25; the source is configured
	/// even when audio is off, but Play runs only if GameManager.audioAllowed.
	/// </summary>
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
		// Stops any pending timeBeforeMortarHitting coroutine so it cannot resume after the object
		// is re-enabled.
		base.StopAllCoroutines();
	}

	private IEnumerator timeBeforeMortarHitting()
	{
		return null;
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
}
