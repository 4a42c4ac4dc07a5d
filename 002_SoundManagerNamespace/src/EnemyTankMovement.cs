using UnityEngine;

/// <summary>
/// Tank counterpart of EnemyMovement, with its own speed range and trench flag.
/// </summary>
public class EnemyTankMovement : MonoBehaviour
{
    public float minMoveSpeed;
    public float maxMoveSpeed;
    float moveSpeed;
    [HideInInspector]
    public bool insideTrench;
    
    EnemyTankShooting enemyTankShootingScript;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void Awake()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
