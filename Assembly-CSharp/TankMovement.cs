using UnityEngine;

/// <summary>
/// Moves the player's tank at a speed drawn from a set range.
/// </summary>
public class TankMovement : MonoBehaviour
{
    /// <summary>
    /// Keep this no greater than maxMoveSpeed so the range stays valid.
    /// </summary>
    public float minMoveSpeed;

    public float maxMoveSpeed;

	private float moveSpeed;

	/// <summary>
	/// Public so other scripts can set it; hidden because it is a runtime state, not a setting.
	/// </summary>
	[HideInInspector]
    public bool insideTrench;

	private TankShooting tankShootingScript;

	private void Start()
	{
		moveSpeed = Random.Range(minMoveSpeed, maxMoveSpeed);
	}

	private void Awake()
	{
		tankShootingScript = GetComponent<TankShooting>();
	}

	private void Update()
	{
		// The tank drives toward the enemy until something is in its range, and stops when it is destroyed.
		if (insideTrench || tankShootingScript.isShooting || GetComponent<Health>().IsDead)
		{
			return;
		}
		transform.position += Vector3.right * moveSpeed * Time.deltaTime;
	}

}
