/*
 * Has the same trigger-driven camera behaviour as MoveCameraLeft. Entry by a Player-tagged
 * collider snaps the CameraController to the Camera object's x. While the player stays inside,
 * Update eases the controller there at 4 units per second with z forced to -10. The easing applies
 * only while the controller's x is below 5, and exit turns it off.
 */
using System;
using UnityEngine;

public class MoveCameraRight : MonoBehaviour
{
	private void Awake()
	{
		this.customLevelManager = UnityEngine.Object.FindObjectOfType<CustomLevelManager>();
		this.cameraController = UnityEngine.Object.FindObjectOfType<CameraController>();
	}

	private void Update()
	{
		// The movement runs only while the controller's x is below 5, checked every frame.
		if (this.moveCamera && this.cameraController.transform.position.x < 5f)
		{
			// Example: at 30 fps each step is about 0.13 units; y is kept, so only x and z change.
			this.cameraController.transform.position = Vector3.MoveTowards(this.cameraController.transform.position, new Vector3(this.Camera.transform.position.x, this.cameraController.transform.position.y, -10f), 4f * Time.deltaTime);
		}
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.tag == "Player")
		{
			this.cameraController.transform.position = new Vector3(this.Camera.transform.position.x, this.cameraController.transform.position.y, -10f);
		}
	}

	private void OnTriggerStay2D(Collider2D collision)
	{
		if (collision.gameObject.tag == "Player")
		{
			// OnTriggerStay2D sets the flag on every physics step the player remains inside, so
			// one exit clears it until the next stay callback.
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
