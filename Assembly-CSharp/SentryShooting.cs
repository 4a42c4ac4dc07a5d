/*
 * Fires a sentry's machine gun at the player. Each ready frame a ray is cast along -up from
 * shootOffset, and a Player hit within 20° of that aim lowers GameDataManager health by damage and
 * emits the light health UI. Fire waits on nextFire, which is held back while player health is
 * above 0 and below 20 or while the sentry is in a trench.
 */
using UnityEngine;

public class SentryShooting : MonoBehaviour
{
    public float fireRate;
    private float nextFire;
    public Transform shootOffset;
    public int damage;
    [HideInInspector] public bool isShooting = false;
    public float minShootDist; // min safe distance; The one if you have nothing to worry about
    public float maxShootDist; // The max distance if you really should worry
    [HideInInspector] public float shootDist; // The distance of the target from this object

    private Animator myAnimator;

    public GameObject bulletPS;
    public GameObject bulletShellsPS;
    public GameObject machinegunFireSound;

    public float maxDistanceToEnemy;

    void Awake()
    {
        myAnimator = GetComponent<Animator>();
    }

    private void Start()
    {

        if (this.transform.parent.CompareTag("Enemies"))
        {
            // Sentries under an Enemies-tagged parent scale with the level number; e.g. damage 5
            // on level 3 becomes 15.
            damage = damage * GameDataManager.instance.currentLevelNumber;
            maxDistanceToEnemy = maxDistanceToEnemy * GameDataManager.instance.currentLevelNumber;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale < 1)
            return;

        if (GameDataManager.instance.health > 0 && GameDataManager.instance.health < 20)
            {
                // Pushing nextFire ahead every frame blocks fire. Once the condition clears, the
                // first shot comes after 1/(fireRate+2) s, e.g. 0.25 s for fireRate 2, instead of
                // the 0.5 s cooldown.
                nextFire = Time.time + 1f/(fireRate+2);
            }
        else if(transform.parent.GetComponent<SentryMovement>().insideTrench == true)
        {
            nextFire = Time.time + 1f / (fireRate + 2);
        }
        else
        {
            if (Time.time > nextFire)
            {
                nextFire = Time.time + 1f / fireRate;
                Shoot();
            }
        }


    }


    void Shoot()
    {
        if (!enabled)
        {
            return;
        }

        RaycastHit2D hit = Physics2D.Raycast(shootOffset.position, (-shootOffset.transform.up));

        if (hit.collider != null && hit.transform.CompareTag("Player"))
        {
            // Aim is checked against the center of the hit object's renderer, so that object needs
            // a Renderer.
            var centerOfHitObject = hit.transform.gameObject.GetComponent<Renderer>().bounds.center;

            Vector2 directionToTarget = new Vector2(centerOfHitObject.x - shootOffset.position.x, centerOfHitObject.y - shootOffset.position.y);
            Vector2 myDirection = -shootOffset.up;
            if (Vector2.Angle(directionToTarget, myDirection) < 20f)
            {
                shootDist = hit.distance;

                // GetComponentInChildren includes the object itself, so this checks the hit
                // transform's own tag.
                if (hit.transform.GetComponentInChildren<Transform>().CompareTag("Player"))
                {
                    myAnimator.Play("Base Layer.ShootingEnemy", 0, 0.12f);
                    isShooting = true;
                    GameDataManager.instance.health -= damage;
                    // display light health UI
                    GameDataManager.instance.EmitHealthUI(HealthUI.Light);
                }

            }

        }

    }

}
