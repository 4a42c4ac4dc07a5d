/*
 * Lets an already placed object be dragged in the editor. While
 * CustomLevelManager.draggingObjectBt is set and the pointer is inside the screen margins, Update
 * moves the object toward the world point under the pointer at the manager's dragSpeed.
 * RepositionConfirmed clears the shared flag, saves the position by object name and disables this
 * component, which stops its Update.
 */
using System;
using UnityEngine;

public class ObjectToReposition : MonoBehaviour
{
	private void Awake()
	{
		this.spriteRenderer = base.GetComponent<SpriteRenderer>();
		this.customLevelManager = UnityEngine.Object.FindObjectOfType<CustomLevelManager>();
		this.gameManager = UnityEngine.Object.FindObjectOfType<GameManager>();
		this.dragCollider = base.GetComponent<BoxCollider2D>();
	}

	private void Start()
	{
		// The collider bounds are read once in Start; later moves do not update these two values.
		this._startCameraPosX = this.dragCollider.bounds.min.x;
		this._endCameraPosX = this.dragCollider.bounds.max.x;
		this._cameraTransform = GameObject.FindGameObjectWithTag("MainCamera").transform;
	}

	private void Update()
	{
		// The margins are 100 px at the left, bottom and top and 25 px at the right; on a
		// 1920×1080 screen x must lie between 100 and 1895 and y between 100 and 980, and outside
		// that range the object stays where it is.
		if (this.customLevelManager.draggingObjectBt && Input.mousePosition.x > 100f && Input.mousePosition.x < UnityEngine.Screen.width - 25f && Input.mousePosition.y > 100f && Input.mousePosition.y < UnityEngine.Screen.height - 100f)
		{
			// The drag flag belongs to the shared manager, so every enabled ObjectToReposition in
			// the scene follows the pointer while it is set.
			this.spriteRenderer.transform.position = Vector2.MoveTowards(this.spriteRenderer.transform.position, new Vector2(Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f)).x, Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f)).y), this.customLevelManager.dragSpeed * Time.deltaTime);
		}
	}

	/// <summary>
	/// Ends a move: the object stays where it was dragged, its position is saved and it no longer
	/// follows the pointer.
	/// </summary>
	private void RepositionConfirmed()
	{
		this.customLevelManager.draggingObjectBt = false;
		this.customLevelManager.SaveObjectPosition(base.transform.position.x, base.transform.position.y, base.transform.name);
		base.enabled = false;
	}

	public GameObject objectToSpawn;

	private SpriteRenderer spriteRenderer;

	private LayerMask layerMask;

	private CustomLevelManager customLevelManager;

	private GameManager gameManager;

	private BoxCollider2D dragCollider;

	private float _startCameraPosX;

	private float _endCameraPosX;

	private Transform _cameraTransform;
}
