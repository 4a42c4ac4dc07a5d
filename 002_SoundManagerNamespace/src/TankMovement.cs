using UnityEngine;

/// <summary>
/// Moves an enemy tank at a speed drawn from a set range.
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
	}

	private void Awake()
	{
	}

	private void Update()
	{
	}

}
