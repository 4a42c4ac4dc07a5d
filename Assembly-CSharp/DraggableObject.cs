using UnityEngine;

/// <summary>
/// Lets a unit be dragged with the main camera, filtered by a layer mask.
/// </summary>
public class DraggableObject : MonoBehaviour
{
    private Camera mainCamera;
    private float startPosX;
    private float startPosY;
    private bool isBeingDragged;
    private BoxCollider2D dragCollider;
    private LayerMask layerMask;
    private GameManager gameManager;
    private CustomLevelManager customLevelManager;

    void Awake()
    {
        mainCamera = Camera.main;
        dragCollider = GetComponent<BoxCollider2D>();
        layerMask = 1 << gameObject.layer;
        gameManager = FindObjectOfType<GameManager>();
        customLevelManager = FindObjectOfType<CustomLevelManager>();
    }

    /// <summary>
    /// Enable and disable are paired so anything hooked up while active is released when disabled.
    /// </summary>
    void OnEnable()
    {
        customLevelManager.OnPlayButtonClicked += StopDragging;
    }

    private void OnDisable()
    {
        customLevelManager.OnPlayButtonClicked -= StopDragging;
    }

    /// <summary>
    /// A press on this object moves it: the level's dragging holds the camera and the object's
    /// reposition follows the pointer; letting go confirms the move.
    /// </summary>
    private void Update()
    {
        if (!isBeingDragged && !customLevelManager.draggingObjectBt && Input.GetMouseButtonDown(0)
            && Physics2D.Raycast(mainCamera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 0f, layerMask).collider == dragCollider)
        {
            isBeingDragged = gameManager.isBeingDragged = customLevelManager.draggingObjectBt = true;
            GetComponent<ObjectToReposition>().enabled = true;
        }
        else if (isBeingDragged && !Input.GetMouseButton(0))
        {
            isBeingDragged = gameManager.isBeingDragged = false;
            SendMessage("RepositionConfirmed");
        }
    }

    /// <summary>
    /// Once the level is played, its objects stay where they are.
    /// </summary>
    private void StopDragging()
    {
        enabled = false;
    }
}
