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

	public int survivalCrossEnemyLinesBonus;

	private AudioManager audioManager;

	private Movement movement;

	private float lastDamage;

	private bool hasRemovedEnemyFromEnemiesLeftList;

	private SurvivalEnemyGameHandler survivalEnemyGameHandler;

	private bool isBunker;

	private bool isBase;

	public int reduceHealth;

	public StructureHealth myStructureHealth = new StructureHealth();

	public bool IsBoss;

	private void Awake()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// The damage is an int, while health and shield are floats.
	/// </summary>
	public void TakeDamage(int damage)
	{
	}

	private void FireDamage()
	{
	}

	/// <summary>
	/// Unity calls these only when one collider is a trigger and a Rigidbody2D is on one of the two
	/// objects.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D collision)
	{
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
		return null;
	}

	private IEnumerator FadeOutAndDestroy()
	{
		return null;
	}

	public void DestroySet()
	{
	}

	private void SetIDTemp()
	{
	}

	private void ShieldItem(bool active)
	{
	}

	public class StructureHealth
	{
		public int statMaxHealth;

		public int currentHealthStat;
	}
}
