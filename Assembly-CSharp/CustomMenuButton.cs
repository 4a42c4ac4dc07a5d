/*
 * Spawns a placeable object when a build-menu button is pressed and hands it to the level manager
 * as the current selection. It sets the drag flag, so further presses, and the play button, are
 * held back until that flag clears.
 */
using UnityEngine;

public class CustomMenuButton : MonoBehaviour
{
	private void Awake()
	{
		this.customLevelTutorialManager = UnityEngine.Object.FindObjectOfType<CustomLevelTutorialManager>();
		this.customLevelManager = UnityEngine.Object.FindObjectOfType<CustomLevelManager>();
	}

	/// <summary>
	/// Spawns this button's object for placement, under a name of its own, unless another object is
	/// still being placed or moved.
	/// </summary>
	public void MenuButtonClicked()
	{
		if (this.customLevelManager.draggingObjectBt)
		{
			return;
		}
		GameObject clone = UnityEngine.Object.Instantiate<GameObject>(this.objectToSpawn, this.spawnPos.position, Quaternion.identity);
		// Post-increment: with ID 3 this clone gets suffix 3 and the next gets 4, keeping the
		// name-keyed saved positions and levels apart.
		clone.name = this.objectToSpawn.name + this.customLevelManager.uniqueNameID++;
		this.customLevelManager.currentSelectedGameobject = clone;
		this.customLevelManager.holdingObjectToPlaceObject = true;
		this.customLevelManager.draggingObjectBt = true;
		// The tutorial may not be in the scene.
		if (this.customLevelTutorialManager != null)
		{
			this.customLevelTutorialManager.clickedPlaceObjectButton = true;
		}
	}

	public GameObject objectToSpawn;

	public Transform spawnPos;

	private CustomLevelTutorialManager customLevelTutorialManager;

	private CustomLevelManager customLevelManager;

	private CameraController cameraController;
}
