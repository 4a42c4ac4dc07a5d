using UnityEngine;

/// <summary>
/// Bunker gun that casts a ray along its facing for a troop in range. It then damages the troop and
/// moves population and money between the two sides.
/// </summary>
public class PlayerBunkerShooting : MonoBehaviour
{
	public float fireRate;
	private float nextFire;
	public Transform shootOffset;
	public int damage;
	[HideInInspector] public bool isShooting = false;
	public float minShootDist;
	public float maxShootDist;
	[HideInInspector] public float shootDist = 0;
	public GameObject bulletParticleSystem;
	public GameObject machinegunFireAnimation;

	void Awake()
	{
		// fireRate is derived from the first frame's deltaTime and overwrites any inspector value.
		// At 60 fps, 5 × 0.0167 s ≈ 0.083 s between shots.
		fireRate = 5 * Time.deltaTime;
	}

	/// <summary>
	/// The gun is manned from the start: each shot's ray looks for a troop passing.
	/// </summary>
	void Start()
	{
		isShooting = true;
	}

	/// <summary>
	/// Enemy bunkers at statsLevel 2 or more fire on the timer whether or not a troop is passing.
	/// Every other bunker fires only while isShooting is true.
	/// </summary>
	void Update()
	{
		// At certain levels of this bunker's stats upgrade, it should fire every x milliseconds without taking into enemy troops going past
		if(gameObject.tag == "EnemyBunker" && gameObject.GetComponent<BunkerUnitUpgrades>().statsLevel >= 2 
		&& Time.time > nextFire && gameObject.GetComponent<BunkerUnitUpgrades>().enabled == true)
		{
			Shoot();
			nextFire = Time.time + fireRate;
		}
		// Otherwise, keep checking raycasts to see if an enemy troop has passed
		else if(isShooting == true && Time.time > nextFire) 
		{
			Shoot();
			nextFire = Time.time + fireRate;
		}
	}

	private void Shoot()
	{
		RaycastHit2D hit;
		// This stops the ray reporting the collider it starts inside. It is a global Physics2D
		// setting, so it stays off for every later query in the game.
		Physics2D.queriesStartInColliders = false;
		if(gameObject.tag == "PlayerBunker")
		{
			hit = Physics2D.Raycast(shootOffset.position, gameObject.transform.TransformDirection(Vector2.right), maxShootDist, LayerMask.GetMask("EnemyTroopsBottom"));
			Debug.DrawRay(shootOffset.position, gameObject.transform.TransformDirection(Vector2.right) * maxShootDist, Color.green);
		}
		else 
		{
			hit = Physics2D.Raycast(shootOffset.position, gameObject.transform.TransformDirection(Vector2.left), maxShootDist, LayerMask.GetMask("PlayerTroopsBottom"));
			Debug.DrawRay(shootOffset.position, gameObject.transform.TransformDirection(Vector2.left) * maxShootDist, Color.green);
		}
		// After we've set our shootOffset, we need to instantiate our fire animation above the position now
		machinegunFireAnimation.SetActive(true);
		if(hit.collider != null)
		{
			shootDist = Vector2.Distance(shootOffset.position, hit.point);
			// The ray reaches out to maxShootDist, but only hits within minShootDist deal damage.
			// Farther hits just show the muzzle animation.
			if(shootDist <= minShootDist)
			{
				// Now that we see that our bullet can hit something, we need to activate our bullets
				bulletParticleSystem.SetActive(true);
				// show our bullet hit the enemy
				hit.collider.gameObject.GetComponent<CharacterEntityAI>().enabled = false;
				
                if(hit.collider.gameObject.tag != null)
                {
                    if(hit.collider.gameObject.tag == "PlayerTroop")
					{
						// The target side loses population equal to impactDamage, and this
						// bunker's side gains a fraction of it as money.
						FindObjectOfType<PlayerResourceManager>().currentPop -= hit.collider.gameObject.GetComponent<CollisionDamager>().impactDamage;
						if(gameObject.name == "EnemyBunker(Clone)" || gameObject.name == "EnemyBunkerFast(Clone)")
						gameObject.GetComponent<EnemyResourceManager>().currentMoney += hit.collider.gameObject.GetComponent<CollisionDamager>().impactDamage / 4;
						else if(gameObject.name == "EnemyBunkerFast(Clone)") 
						gameObject.GetComponent<EnemyResourceManager>().currentMoney += hit.collider.gameObject.GetComponent<CollisionDamager>().impactDamage / 6;
						else gameObject.GetComponent<EnemyResourceManager>().currentMoney += hit.collider.gameObject.GetComponent<CollisionDamager>().impactDamage / 4;

					}
                    else if(hit.collider.gameObject.tag == "EnemyTroop")
					{
						FindObjectOfType<EnemyResourceManager>().currentPop -= hit.collider.gameObject.GetComponent<CollisionDamager>().impactDamage;
						if(gameObject.name == "BunkerPlayer" || gameObject.name == "BunkerPlayerFast" || gameObject.name == "BunkerPlayerPirates")
						gameObject.GetComponent<PlayerResourceManager>().currentMoney += hit.collider.gameObject.GetComponent<CollisionDamager>().impactDamage / 4;
						else if(gameObject.name == "BunkerPlayerAfrica")
						gameObject.GetComponent<PlayerResourceManager>().currentMoney += hit.collider.gameObject.GetComponent<CollisionDamager>().impactDamage / 5;
						else gameObject.GetComponent<PlayerResourceManager>().currentMoney += hit.collider.gameObject.GetComponent<CollisionDamager>().impactDamage / 4;

					}
                }
				
				hit.collider.gameObject.GetComponent<CollisionDamager>().health -= damage;
			}
		}
	}
	/// <summary>
	/// A destroyed bunker is counted only while BattleCompletionManager is enabled, but the stats
	/// text is refreshed either way.
	/// </summary>
	void OnDestroy()
	{
		if(FindObjectOfType<BattleCompletionManager>() != null) {
			if(FindObjectOfType<BattleCompletionManager>().enabled == true)
			FindObjectOfType<BattleCompletionManager>().bunkersDestroyed++;
			FindObjectOfType<BattleCompletionStatsUI>().bunkersDestroyedCountTxt.text = FindObjectOfType<BattleCompletionManager>().bunkersDestroyed.ToString();
		}

	}
}
