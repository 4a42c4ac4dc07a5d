using UnityEngine;

/// <summary>
/// Soldier gunfire limited by fireRate, starting at a distance rolled per enemy.
/// </summary>
public class EnemyShooting : MonoBehaviour
{
    public float fireRate;
    /// <summary>
    /// Next allowed shot time; firing waits until the game time passes it.
    /// </summary>
    float nextFire;
    public Transform shootOffset;

    public int damage;
    [HideInInspector]
    public bool isShooting;

    public float minShootDist;
    public float maxShootDist;
    /// <summary>
    /// Rolled between min and max, so enemies stop at staggered ranges.
    /// </summary>
    [HideInInspector]
    public float shootDist;

    private Animator myAnimator;

    public ParticleSystem bulletPS;
    private AudioSource audioSource;
    DigitalRuby.SoundManagerNamespace.AudioManager audioManager;

    public int audioclipIndexNumber;
    bool closeToTrenchEnemy;

    void Awake()
    {
        
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Shoot()
    {
        
    }

    /// <summary>
    /// Public so an animation event can trigger the bullet particles in step with the clip.
    /// </summary>
    public void BulletPS()
    {
        
    }

    /// <summary>
    /// Runs on death or pooling, so shooting state is cleared before the object is reused.
    /// </summary>
    private void OnDisable()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        
    }



}
