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

    void Awake()
    {
       
    }

    /// <summary>
    /// Enable and disable are paired so anything hooked up while active is released when disabled.
    /// </summary>
    void OnEnable()
    {
        
    }

    private void OnDisable()
    {
        
    }

    private void Update()
    {


    }


}
