using UnityEngine;

public class CustomMenuButton : MonoBehaviour
{
	private void Awake()
	{
	}

	public void MenuButtonClicked()
	{
	}

	/// <summary>
	/// Each button instance sets its own prefab and spawn position in the Inspector.
	/// </summary>
	public GameObject objectToSpawn;

	public Transform spawnPos;

	private CustomLevelTutorialManager customLevelTutorialManager;

	private CustomLevelManager customLevelManager;

	private CameraController cameraController;
}
