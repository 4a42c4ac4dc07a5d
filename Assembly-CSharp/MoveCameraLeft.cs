/*
 * Pulls the CameraController toward the x position of the assigned Camera object while a
 * Player-tagged collider is inside this trigger. On entry the controller jumps straight to that x.
 * While the player stays inside, Update eases it there at 4 units per second, keeping the
 * controller's y and forcing z to -10. The easing runs only while the controller's x is below 5,
 * and leaving the trigger clears the flag that enables it.
 */
using System;
using UnityEngine;

public class MoveCameraLeft : MonoBehaviour
{
	private void Awake()
	{
		this.customLevelManager = UnityEngine.Object.FindObjectOfType<CustomLevelManager>();
		this.cameraController = UnityEngine.Object.FindObjectOfType<CameraController>();
	}

	private void Update()
	{
		// The x below 5 check is tested before each step, so once the controller passes 5 it stays
		// put even with the player inside.
		if (this.moveCamera && this.cameraController.transform.position.x < 5f)
		{
			// Example: at 60 fps the step is 4 × 1/60 ≈ 0.067 units per frame, and MoveTowards
			// stops exactly at the target rather than overshooting it.
			this.cameraController.transform.position = Vector3.MoveTowards(this.cameraController.transform.position, new Vector3(this.Camera.transform.position.x, this.cameraController.transform.position.y, -10f), 4f * Time.deltaTime);
		}
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.tag == "Player")
		{
			// Because entry already snaps to the target, the easing in Update only moves the
			// controller if it or the Camera object moves afterwards.
			this.cameraController.transform.position = new Vector3(this.Camera.transform.position.x, this.cameraController.transform.position.y, -10f);
		}
	}

	private void OnTriggerStay2D(Collider2D collision)
	{
		if (collision.gameObject.tag == "Player")
		{
			this.moveCamera = true;
		}
	}

	private void OnTriggerExit2D(Collider2D collision)
	{
		if (collision.gameObject.tag == "Player")
		{
			this.moveCamera = false;
		}
	}

	public GameObject Camera;

	[HideInInspector]
	public bool moveCamera;

	private CustomLevelManager customLevelManager;

	private CameraController cameraController;
}
