using UnityEngine;

/// <summary>
/// Moves an enemy at a speed picked once between min and max.
/// </summary>
public class EnemyMovement : MonoBehaviour
{
    public float minMoveSpeed;
    public float maxMoveSpeed;
    private Animator myAnimator;
    float moveSpeed;
    [HideInInspector]
    public bool insideTrench;
    
    /// <summary>
    /// Cached so movement can stop while any of the shooter types is firing.
    /// </summary>
    EnemyShooting shootingScript;
    MortarShooting mortarShootingScript;
    FlamethrowerShootingEnemy flameThrowerShootingScript;

    void Awake()
    {
        myAnimator = GetComponent<Animator>();
        shootingScript = GetComponent<EnemyShooting>();
        mortarShootingScript = GetComponent<MortarShooting>();
        flameThrowerShootingScript = GetComponent<FlamethrowerShootingEnemy>();
    }

    // Start is called before the first frame update
    void Start()
    {
        moveSpeed = Random.Range(minMoveSpeed, maxMoveSpeed);
    }

    // Update is called once per frame
    void Update()
    {
        bool attacking = (shootingScript != null && shootingScript.isShooting) || (mortarShootingScript != null && mortarShootingScript.isShooting) || (flameThrowerShootingScript != null && flameThrowerShootingScript.isShooting);
        if (insideTrench || attacking || myAnimator.GetBool("isDead"))
        {
            return;
        }
        // Enemies walk left, toward the player's side.
        transform.position += Vector3.left * moveSpeed * Time.deltaTime;
    }

    /// <summary>
    /// Entering an enemy trench sets insideTrench, which other scripts read; the player's trench
    /// is walked through.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<TrenchEnemy>() != null)
        {
            insideTrench = true;
        }
    }
}
