/*
 * The ghost drifts at _speed toward a random point on the visible screen and picks a new point
 * each time it arrives.
 */
using UnityEngine;

public class GhostHalloweenMovement : MonoBehaviour
{
	[SerializeField]
	private float _speed;

	private Vector2 _currentTargetPosition;

	private void Start()
	{
		GetNewTargetPosition();
	}

	private void Update()
	{
		transform.position = Vector2.MoveTowards(transform.position, _currentTargetPosition, _speed * Time.deltaTime);
		// MoveTowards never passes the target, so the ghost ends exactly on it and this comparison
		// holds.
		if ((Vector2)transform.position == _currentTargetPosition)
		{
			GetNewTargetPosition();
		}
	}

	/// <summary>
	/// A random point on the screen that the main camera shows.
	/// </summary>
	private void GetNewTargetPosition()
	{
		// Any z value is dropped when the point is stored as a Vector2.
		_currentTargetPosition = Camera.main.ScreenToWorldPoint(new Vector3(Random.Range(0f, UnityEngine.Screen.width), Random.Range(0f, UnityEngine.Screen.height), 0f));
	}
}
