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
        
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Entering the trench sets insideTrench, which other scripts read.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
       
    }
}
