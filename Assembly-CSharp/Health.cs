using System.Collections;
using DigitalRuby.SoundManagerNamespace;
using UnityEngine;

public partial class Health : MonoBehaviour
{
	public int attackMenuSoldierValue;
	public float health;

	public float shield;

	private float currentShield;

	private Animator myAnimator;

	private SpriteRenderer spriteRenderer;

	private float startTime;

	private float timeDuration;

	[HideInInspector]
	private bool deathByGas;

	public bool deathByFlamethrower;

	public GameObject deadSoldier;

	public GameObject deadSoldierGas;

	public GameObject deadSoldierRetreat;

	public GameObject soldierOnFire;

	/// <summary>
	/// Survival points the player earns for killing this enemy before it crosses the line.
	/// </summary>
	public int survivalCrossEnemyLinesBonus;

	private AudioManager audioManager;

	private Movement movement;

	private float lastDamage;

	private bool hasRemovedEnemyFromEnemiesLeftList;

	private SurvivalEnemyGameHandler survivalEnemyGameHandler;

	private bool isBunker;

	private bool isBase;

	public int reduceHealth;

	public StructureHealth myStructureHealth => new StructureHealth { statMaxHealth = (int)this._maxHealth, currentHealthStat = (int)this.CurrentHealth };

	public bool IsBoss;

	private void Awake()
	{
		this.myAnimator = base.GetComponent<Animator>();
		this.spriteRenderer = base.GetComponent<SpriteRenderer>();
		this.movement = base.GetComponent<Movement>();
		this.survivalEnemyGameHandler = UnityEngine.Object.FindObjectOfType<SurvivalEnemyGameHandler>();
		// The Inspector's health and shield set the maximums, which OnEnable fills.
		this._maxHealth = Mathf.Max(this._maxHealth, this.health);
		this._maxShield = Mathf.Max(this._maxShield, this.shield);
	}

	private void Update()
	{
		// Artillery adds to reduceHealth while it overlaps; it is taken as damage.
		if (this.reduceHealth > 0)
		{
			this.TakeDamage(this.reduceHealth);
			this.reduceHealth = 0;
		}
		GasDeathFade.Fade(this.spriteRenderer, this.startTime, this.timeDuration);
	}

	/// <summary>
	/// The damage is an int, while health and shield are floats.
	/// </summary>
	public void TakeDamage(int damage)
	{
		// While the shield lasts it takes the whole hit; after that hits go to health.
		this.TakeDamage(damage, this.CurrentShield <= 0f, false);
	}

	/// <summary>
	/// A soldier touched by a flame is set on fire: it dies into its burning body.
	/// </summary>
	private void FireDamage()
	{
		this.deathByFlamethrower = true;
		this.TakeDamage(this.CurrentHealth, true, true);
	}

	/// <summary>
	/// Unity calls these only when one collider is a trigger and a Rigidbody2D is on one of the two
	/// objects.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D collision)
	{
		// A flame, on its side's flame layer ("Player Flame"), sets the other side's soldier on fire;
		// a gas cloud kills it through GasDeath.
		if (collision.CompareTag("Flamethrower") && LayerMask.LayerToName(collision.gameObject.layer) != LayerMask.LayerToName(base.gameObject.layer) + " Flame")
		{
			this.FireDamage();
		}
		if (collision.CompareTag("Gas") && !this.deathByGas)
		{
			base.StartCoroutine(this.GasDeath());
		}
	}

	private void OnTriggerExit2D(Collider2D collision)
	{
	}

	/// <summary>
	/// Nothing runs unless this is passed to StartCoroutine. Calling it directly only creates the
	/// enumerator.
	/// </summary>
	public IEnumerator GasDeath()
	{
		this.deathByGas = true;
		this.TakeDamage(this.CurrentHealth, true, true);
		yield break;
	}

	/// <summary>
	/// Leaves the soldier's body (burning, gassed, retreating or plain) where it died, fades the
	/// soldier out and destroys it. A unit without a body is left to its own death fade.
	/// </summary>
	private IEnumerator FadeOutAndDestroy()
	{
		GameObject body = this.deathByFlamethrower ? this.soldierOnFire : (this.deathByGas ? this.deadSoldierGas : (this.movement != null && this.movement.soldierRetreatFromTrench ? this.deadSoldierRetreat : this.deadSoldier));
		if (body == null)
		{
			yield break;
		}
		UnityEngine.Object.Instantiate<GameObject>(body, base.transform.position, base.transform.rotation);
		this.startTime = Time.time;
		this.timeDuration = 1f;
		yield return new WaitForSeconds(this.timeDuration);
		UnityEngine.Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// Puts the unit in its destroyed state: dead, at no health, its animator showing it.
	/// </summary>
	public void DestroySet()
	{
		this.IsDead = true;
		this.CurrentHealth = 0f;
		this.myAnimator.SetBool("isDead", true);
		// In survival a killed enemy leaves the wave's enemies-left count once.
		if (this.survivalEnemyGameHandler != null && base.CompareTag("Enemy") && !this.hasRemovedEnemyFromEnemiesLeftList)
		{
			this.hasRemovedEnemyFromEnemiesLeftList = true;
			this.survivalEnemyGameHandler.EnemyKilled(this);
		}
	}

	/// <summary>
	/// A hit enemy is invulnerable for _iDSeconds.
	/// </summary>
	private void SetIDTemp()
	{
		this.IFrames = true;
		this._coroutine = this.RestoreIDAfterTime();
		base.StartCoroutine(this._coroutine);
	}

	/// <summary>
	/// The Inspector's shield shows whether the shield item is still held.
	/// </summary>
	private void ShieldItem(bool active)
	{
		this.shield = active ? this.CurrentShield : 0f;
	}

	/// <summary>
	/// The living unit that a shot along the ray from origin would hit within distance, or null.
	/// </summary>
	public static Health Target(Vector2 origin, Vector2 direction, float distance, int layerMask)
	{
		RaycastHit2D hit = Physics2D.Raycast(origin, direction, distance, layerMask);
		Health health = hit.collider != null ? hit.collider.GetComponent<Health>() : null;
		return health != null && !health.IsDead ? health : null;
	}

	public class StructureHealth
	{
		public int statMaxHealth;

		public int currentHealthStat;
	}
}
