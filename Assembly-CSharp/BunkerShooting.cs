using UnityEngine;

// This script is attached to each bunker and controls the instantiation 
// of bunker bullets that are shot.
public class BunkerShooting : MonoBehaviour
{
    /// <summary>
    /// At 1.0 one bullet per second; higher values shorten the delay between shots.
    /// </summary>
    public float fireRate = 1.0f; // How many bullets the bunkers shoots per second.
    /// <summary>
    /// Time stamp of the earliest moment the next bullet may fire; starts at zero so the first shot
    /// is immediate.
    /// </summary>
    private float nextFire = 0.0f;

    // Offset where the bullets spawns relative to the bunkers position.
    public Transform shootOffset;

    public int damage; // Damage of bullet instantiated

    [HideInInspector] public bool isShooting;

    public float minShootDist; // Minimum distance the bunker has to be from an enemy unit to shoot at.
    public float maxShootDist; // Maximum distance the bunker has to be from an enemy unit to shoot at.
    /// <summary>
    /// Chosen between the minimum and maximum distance fields.
    /// </summary>
    [HideInInspector] public float shootDist; // The shooting distance of the bunker.

    public GameObject bulletParticleSystem; // Particle system instantiated where the bunker bullet hit.
    public GameObject machinegunFireAnimation;

    Health target; // The opponent in the line of fire.

    private void Awake()
    {

    }

    private void Start()
    {
        shootDist = Random.Range(minShootDist, maxShootDist);
    }

    private void Update()
    {
        // An enemy bunker fires left at the player's units within shootDist, a player bunker right at the enemy's.
        bool enemyBunker = CompareTag("EnemyBunker");
        target = Health.Target(shootOffset.position, enemyBunker ? Vector2.left : Vector2.right, shootDist, LayerMask.GetMask(enemyBunker ? "Player" : "Enemy"));
        isShooting = target != null;
        machinegunFireAnimation.SetActive(isShooting);
        if (isShooting && TankShooting.Ready(ref nextFire, fireRate))
        {
            Shoot();
        }
    }

    // Shoots bullets which instantiates bullets and plays bullet sound.
    void Shoot()
    {
        Instantiate(bulletParticleSystem, target.transform.position, Quaternion.identity);
        GetComponent<AudioSource>().Play();
        target.TakeDamage(damage);
    }

    private void OnDestroy()
    {

    }
}
