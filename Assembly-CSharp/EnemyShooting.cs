/*
 * Makes an enemy soldier fire at player units. Each frame, Update asks Health.Target for a living
 * unit on the Player layer, left of shootOffset and within shootDist. It publishes the result as
 * isShooting, which EnemyMovement reads to stop walking, and fires at most fireRate times per
 * second. Shoot applies damage at once. The public BulletPS plays the particles and the gun sound.
 */
using UnityEngine;

public class EnemyShooting : MonoBehaviour
{
    public float fireRate;
    float nextFire;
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
    DigitalRuby.SoundManagerNamespace.AudioManager audioManager;

    public int audioclipIndexNumber;
    bool closeToTrenchEnemy;

    Health target;

    void Awake()
    {
        myAnimator = GetComponent<Animator>();
        audioManager = FindObjectOfType<DigitalRuby.SoundManagerNamespace.AudioManager>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Drawn once per soldier, so copies of one prefab stop at staggered ranges; 3 and 5 allow
        // any distance between.
        shootDist = Random.Range(minShootDist, maxShootDist);
    }

    // Update is called once per frame
    void Update()
    {
        // A living player unit to the left within shootDist stops the enemy and is fired at.
        target = myAnimator.GetBool("isDead") ? null : Health.Target(shootOffset.position, Vector2.left, shootDist, LayerMask.GetMask("Player"));
        isShooting = target != null;
        if (isShooting && Time.time > nextFire)
        {
            // fireRate 2 puts the next shot 0.5 s ahead. fireRate 0 divides to infinity, so no
            // later shot fires.
            nextFire = Time.time + 1f / fireRate;
            Shoot();
        }
    }

    void Shoot()
    {
        // Restarts the shoot animation from a quarter of its length on layer 0.
        myAnimator.Play("Base Layer.ShootEnemy", 0, 0.25f);
        target.TakeDamage(damage);
    }

    public void BulletPS()
    {
        bulletPS.Play();
        audioManager.PlayGunSound(audioclipIndexNumber);
    }

    private void OnDisable()
    {
        // Cleared so EnemyMovement does not keep a disabled soldier standing as if it were
        // attacking.
        isShooting = false;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        
    }



}
