/*
 * Handles a soldier's shooting. Each frame it asks Health.Target for a living enemy within
 * shootDist along its movement, then fires on the shoot key or automatically at that target, gated
 * by fireRate. A shot plays the animation, sets PlayerManager.isShooting, invokes animationAttack
 * and damages the target. It holds fire near a trench player or while stopped by an attack, and
 * does not fire while in a trench.
 */
using UnityEngine;
using DigitalRuby.SoundManagerNamespace;

public class Shooting : MonoBehaviour
{
    public float fireRate;
    private float nextFire;
    public Transform shootOffset;
    public int damage;
    [HideInInspector] public bool isShooting = false;
    public float minShootDist; // min safe distance; The one if you have nothing to worry about
    public float maxShootDist; // The max distance if you really should worry
    [HideInInspector] public float shootDist; // The distance of the target from this object

    public Animator myAnimator;
    private PlayerDataHandler aobcobj = new PlayerDataHandler();

    public ParticleSystem bulletPS;
    private AudioManager audioManager;
    public int audioclipIndexNumber;

    private bool closeToTrenchPlayer;
    private Movement movement;

    private LayerMask enemyMask;
    private Health target;

    void Awake()
    {
        myAnimator = GetComponent<Animator>();
        movement = GetComponent<Movement>();
        enemyMask = LayerMask.GetMask("Enemy");
        audioManager = AudioManager.instance;
    }

    void Start()
    {
        // Each soldier draws its own range between minShootDist and maxShootDist once, at Start.
        shootDist = Random.Range(minShootDist, maxShootDist);
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale < 1)
            return;

        // A living enemy ahead within shootDist stops the soldier (Movement) and is fired at.
        target = myAnimator.GetBool("isDead") ? null : Health.Target(shootOffset.position, movement.movement, shootDist, enemyMask);
        isShooting = target != null;

        if (movement.closeToTrenchPlayer)
        {
            // Holding fire pushes nextFire ahead, so the first shot afterwards waits
            // 1/(fireRate+2) s, e.g. 0.2 s for fireRate 3, against the normal 0.33 s cooldown.
            nextFire = Time.time + 1f / (fireRate + 2);
            PlayerManager.isShooting = false;
        }
        else if(movement.stopMovementDueToAttack == true)
        {
            nextFire = Time.time + 1f / (fireRate + 2);
            PlayerManager.isShooting = false;
        }
        else if (PlayerManager.inTrench == false)
        {
            // && binds tighter than ||, so a fresh key press fires on its own, while a held key
            // fires only with the right mouse button also held.
            if (Input.GetKeyDown(PlayerManager.instance.shootKey) || Input.GetKey(PlayerManager.instance.shootKey) && Input.GetKey(KeyCode.Mouse1))
            {
                // Aim is set opposite to movement because shots travel along -up, so fire goes
                // where the soldier moves; the sign of up.x mirrors the body and its first child.
                shootOffset.transform.up = new Vector2(-movement.movement.x, -movement.movement.y);
                if (shootOffset.transform.up.x > 0)
                {
                    transform.localScale = new Vector3(0.25f, 0.25f, 1);
                    transform.GetChild(0).localScale = new Vector3(1, 1, 1);
                }
                else
                {
                    transform.localScale = new Vector3(-0.25f, 0.25f, 1);
                    transform.GetChild(0).localScale = new Vector3(-1, 1, 1);
                }

                if (Time.time > nextFire)
                {
                    nextFire = Time.time + 1f / fireRate;
                    Shoot();
                }
            }
            else if (isShooting)
            {
                if (Time.time > nextFire)
                {
                    nextFire = Time.time + 1f / fireRate;
                    Shoot();
                }
            }
            else
            {
                myAnimator.SetBool("isShooting", false);
                nextFire = Time.time + 1f / (fireRate + 2);
                PlayerManager.isShooting = false;
            }


        }
    }



    void Shoot()
    {
        myAnimator.Play("Base Layer.ShootPlayer", 0, 0.25f);
        PlayerManager.isShooting = true;

        PlayerManager.animationAttack?.Invoke();

        // Manual shots without a target still play the animation and invoke animationAttack, but
        // deal no damage.
        if (target != null)
        {
            target.TakeDamage(damage);
        }
    }

    // DistanceBasedSoudSettings
    public void BulletPS()
    {
        bulletPS.Play();
        audioManager.Play(audioclipIndexNumber);

    }

}
