using UnityEngine;

public class LandmineSoldier : MonoBehaviour
{
	private LayerMask layerMaskTarget;

	private Animator animator;

	/// <summary>
	/// RaycastHit2D converts to false when the cast hit nothing.
	/// </summary>
	private RaycastHit2D hit;

	private Vector2 pathLocation;

	public Vector2 direction;

	public string layerMaskTargetName;
	public bool isPlayer;

	private bool newPath;

	private float timeRemaining;
	public Transform mineSpawnPoint;

	public GameObject mine;

	public GameObject grenadeExplosion;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void AssignPath()
	{
	}

	private void PlantMine()
	{
	}
}
