using UnityEngine;

public class FollowCamera : MonoBehaviour
{
	/// <summary>
	/// Cached camera reference, so the lookup isn't repeated every frame.
	/// </summary>
	private Camera mainCamera;

	private void Start()
	{
		mainCamera = Camera.main;
	}

	/// <summary>
	/// Only x and y follow; the object keeps its own depth.
	/// </summary>
	private void Update()
	{
		transform.position = new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y, transform.position.z);
	}
}
