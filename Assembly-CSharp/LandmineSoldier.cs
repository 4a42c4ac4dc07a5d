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
		AssignPath();
	}

	private void Update()
	{
		if (newPath)
		{
			// Planting: the soldier waits where it stands before walking on.
			timeRemaining -= Time.deltaTime;
			if (timeRemaining <= 0)
			{
				AssignPath();
			}
			return;
		}
		// Walks one unit a second.
		transform.position = Vector2.MoveTowards(transform.position, pathLocation, Time.deltaTime);
		if ((Vector2)transform.position == pathLocation)
		{
			PlantMine();
		}
	}

	/// <summary>
	/// The next spot to plant a mine lies 1 to 3 lengths of direction ahead.
	/// </summary>
	private void AssignPath()
	{
		pathLocation = (Vector2)transform.position + direction * Random.Range(1f, 3f);
		newPath = false;
	}

	private void PlantMine()
	{
		Instantiate(mine, mineSpawnPoint.position, Quaternion.identity);
		newPath = true;
		timeRemaining = 1f;
	}
}
