using UnityEngine;

public class GhostHalloweenMovement : MonoBehaviour
{
	/// <summary>
	/// Drift speed toward the current target.
	/// </summary>
	[SerializeField]
	private float _speed;

	/// <summary>
	/// The point the ghost is drifting toward. GetNewTargetPosition replaces it.
	/// </summary>
	private Vector2 _currentTargetPosition;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void GetNewTargetPosition()
	{
	}
}
