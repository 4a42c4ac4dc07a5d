using UnityEngine;
public class CloseWindowBtn : MonoBehaviour
{
    private void Awake()
    {
        cameraController = FindObjectOfType<CameraController>();
    }

    public void CloseBtn()
    {
        objectToSetInactive.SetActive(false);
        // Camera dragging comes back once the window is closed.
        cameraController.enabled = true;
    }

    public void OpenBtn()
    {
        objectToSetInactive.SetActive(true);
        // A disabled CameraController runs no LateUpdate, so the camera stays put while the window is open.
        cameraController.enabled = false;
    }

    /// <summary>
    /// Public, so Unity serializes it and it can be assigned in the Inspector.
    /// </summary>
    public GameObject objectToSetInactive;
    private CameraController cameraController;
}
