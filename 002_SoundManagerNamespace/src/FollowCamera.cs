using UnityEngine;

public class FollowCamera : MonoBehaviour
{
	/// <summary>
	/// Cached camera reference, so the lookup isn't repeated every frame.
	/// </summary>
	private Camera mainCamera;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
