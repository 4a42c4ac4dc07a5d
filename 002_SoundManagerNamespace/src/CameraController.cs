using UnityEngine;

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

    }

    void Start()
    {

    }

    void LateUpdate()
    {

    }

    private bool IsPointerOverUIObject() 
    {
        // Always reports false, so no touch counts as being over UI.
        return false;
    }

}
