/*
 * Moves a soldier rightward at a speed rolled for each instance, and hands trench walking to the
 * static SoldierMove helper. Each frame the soldier registers itself in SoldierMove.soldier before
 * calling that helper. It advances only when it is not in a trench, not retreating, not held by
 * stopMovementDueToAttack, not dead, and none of its optional Shooting, FlamethrowerShooting or
 * MortarShootingPlayer components reports isShooting. Trigger contacts record the first
 * GameManager touched and mark trench entry. They also switch off potion drops, start water
 * deaths, set PlayerController.aboutToLand in zones 3 and 4, and play end-zone deaths.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Movement : MonoBehaviour
{
	private void Awake()
	{
		this.myAnimator = base.GetComponent<Animator>();
	}

	private void Start()
	{
		// The speed is rolled once in Start, so soldiers from the same prefab walk at different
		// paces.
		this.moveSpeed = UnityEngine.Random.Range(this.minMoveSpeed, this.maxMoveSpeed);
		this.movement = Vector2.right;
		this.shootingScript = base.GetComponent<Shooting>();
		this.flameThrowerShootingScript = base.GetComponent<FlamethrowerShooting>();
		this.mortarShootingPlayerScript = base.GetComponent<MortarShootingPlayer>();
	}

	private void Update()
	{
		// Every Movement writes this same static slot, so it holds only the last soldier to
		// update; setting it here, before the helper calls below, is what ties those calls to this
		// frame's soldier.
		global::SoldierMove.soldier = this;
		if (this.insideTrench)
		{
			if (SkipSomkeLogicAndAnimations.skipBattleLogicAndAnimations)
			{
				// With skipped battle logic the speed is forced to a fixed value; otherwise
				// it keeps the speed picked in Start.
				this.moveSpeed = 1.0477213f;
			}
			global::SoldierMove.PlayerWalkInTrench(this.moveSpeed);
		}
		// This is a separate if, so when both trench flags are set, both helper calls run in the
		// same frame.
		if (this.soldierRetreatFromTrench)
		{
			global::SoldierMove.PlayerWalkOutTrench(this.moveSpeed);
		}
		// Outside a trench the soldier walks toward the enemy until something is in its range.
		bool attacking = (this.shootingScript != null && this.shootingScript.isShooting) || (this.flameThrowerShootingScript != null && this.flameThrowerShootingScript.isShooting) || (this.mortarShootingPlayerScript != null && this.mortarShootingPlayerScript.isShooting);
		// A missing shooting component counts as not attacking; for example, a soldier with only
		// Shooting stops while its isShooting is true and walks again once it turns false.
		if (!this.insideTrench && !this.soldierRetreatFromTrench && !this.stopMovementDueToAttack && !attacking && !this.myAnimator.GetBool("isDead"))
		{
			// Example: with moveSpeed 1.5 at 60 fps the soldier moves 0.025 units per frame along
			// movement, which Start sets to Vector2.right but which is public and can be changed.
			base.transform.position += (Vector3)this.movement * this.moveSpeed * Time.deltaTime;
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		GameManager manager = other.GetComponentInParent<GameManager>();
		// Only the first GameManager found in a touched collider's parents is kept; later ones are
		// ignored, and the zone checks below use that first one.
		if (manager != null && this.gameManager == null)
		{
			this.gameManager = manager;
		}
		// A trench stops the soldier, which then walks to its middle.
		if (other.GetComponent<Trench>() != null)
		{
			this.insideTrench = true;
			this.Trench = other.gameObject;
		}
		// Any soldier touching a PotionDrop turns off the spawner's potion flag and sets its
		// countdown to 20000.
		if (other.gameObject.tag == "PotionDrop")
		{
			PotionDropSpawner potionDropSpawner = UnityEngine.Object.FindObjectOfType<PotionDropSpawner>();
			potionDropSpawner.potionLifegainDrop = false;
			potionDropSpawner.timeUntilNextPotion = 20000f;
		}
		// Water kills only a living soldier outside a trench; a soldier already in a trench passes
		// over it.
		if (other.gameObject.tag == "Water" && !this.insideTrench && !this.myAnimator.GetBool("isDead"))
		{
			this.myAnimator.Play("WaterSoldierDeath");
		}
		// The Future tags set aboutToLand only in the matching zone, 3 for Future1 and 4 for
		// Future2|4, and only for a living Player-tagged soldier.
		if (other.gameObject.tag == "Future1" && this.gameManager.GetCurrentZone() == 3 && this.gameObject.tag == "Player" && !this.myAnimator.GetBool("isDead"))
		{
			PlayerController.aboutToLand = true;
		}
		if (other.gameObject.tag == "Future2|4" && this.gameManager.GetCurrentZone() == 4 && this.gameObject.tag == "Player" && !this.myAnimator.GetBool("isDead"))
		{
			PlayerController.aboutToLand = true;
		}
		// The end-zone tags do not check the current zone; they clear aboutToLand, play the
		// countdown audio and start a zone-specific death clip.
		if (other.gameObject.tag == "Endzone1" && this.gameObject.tag == "Player" && !this.myAnimator.GetBool("isDead"))
		{
			AudioManager.BattlefieldAudioManager.PlayMortarCountdownAudio();
			PlayerController.aboutToLand = false;
			this.myAnimator.Play("RobotZone3EndDeath");
		}
		if (other.gameObject.tag == "Endzone2" && this.gameObject.tag == "Player" && !this.myAnimator.GetBool("isDead"))
		{
			AudioManager.BattlefieldAudioManager.PlayMortarCountdownAudio();
			PlayerController.aboutToLand = false;
			this.myAnimator.Play("DinoZone4EndDeath");
		}
	}

	public float minMoveSpeed;

	public float maxMoveSpeed;

	private Animator myAnimator;

	private float moveSpeed;

	[HideInInspector]
	public bool insideTrench;

	private Shooting shootingScript;

	private FlamethrowerShooting flameThrowerShootingScript;

	private MortarShootingPlayer mortarShootingPlayerScript;

	private GameManager gameManager;

	public bool soldierRetreatFromTrench;

	public bool soldierInBattlefield;

	public bool closeToTrenchPlayer;

	/// <summary>
	/// Set from outside this class; while true the soldier does not advance, even with no target in
	/// range.
	/// </summary>
	public bool stopMovementDueToAttack;

	public Vector2 movement;

	/// <summary>
	/// Holds the last trench entered; nothing here clears it when the soldier leaves.
	/// </summary>
	public GameObject Trench;
}
