using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraController : MonoBehaviour
{
    /// <summary>
    /// Horizontal limits of the camera position in world units.
    /// </summary>
    public float minX = 0.8f;
    public float maxX = 18.7f;

    private float dragSpeed = 2f;

    private Vector3 dragOrigin;
    private Vector3 clickOrigin;

    private Vector3 basePos;

    CustomLevelManager customLevelManager;
    GameManager gameManager;
    MoveCameraLeft moveCameraLeft;
    MoveCameraRight moveCameraRight;

    private void Awake()
    {
        customLevelManager = FindObjectOfType<CustomLevelManager>();
    }

    void Start()
    {
        // The drag moves x only; y and z stay where the scene put the camera.
        basePos = transform.position;
    }

    void LateUpdate()
    {
        // The first touch drags as the mouse does; the frame a press or touch begins only marks where it starts.
        bool touched = Input.touchCount > 0;
        clickOrigin = touched ? (Vector3)Input.GetTouch(0).position : Input.mousePosition;
        bool dragging = touched ? Input.GetTouch(0).phase != TouchPhase.Began : Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0);
        bool stopped = GameManager.gameIsPaused || CustomLevelManager.gameIsPaused || (customLevelManager != null && customLevelManager.draggingObjectBt);
        if (dragging && !stopped && !IsPointerOverUIObject())
        {
            // The world follows the pointer, dragSpeed times as far, moving the camera the other way.
            float x = transform.position.x + (Camera.main.ScreenToWorldPoint(dragOrigin).x - Camera.main.ScreenToWorldPoint(clickOrigin).x) * dragSpeed;
            transform.position = new Vector3(Mathf.Clamp(x, minX, maxX), basePos.y, basePos.z);
        }
        dragOrigin = clickOrigin;
    }

    private bool IsPointerOverUIObject() 
    {
        // Asks the event system whether any interface element lies under the pointer.
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = clickOrigin;
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, results);
        return results.Count > 0;
    }

}
