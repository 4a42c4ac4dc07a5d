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
        moveSpeed = Random.Range(minMoveSpeed, maxMoveSpeed);
    }

    void Awake()
    {
        enemyTankShootingScript = GetComponent<EnemyTankShooting>();
    }

    // Update is called once per frame
    void Update()
    {
        // Enemy tanks drive left, toward the player's side, until something is in their range.
        if (insideTrench || enemyTankShootingScript.isShooting || GetComponent<Health>().IsDead)
        {
            return;
        }
        transform.position += Vector3.left * moveSpeed * Time.deltaTime;
    }
}
