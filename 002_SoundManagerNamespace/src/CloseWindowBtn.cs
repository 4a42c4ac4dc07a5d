using UnityEngine;
public class CloseWindowBtn : MonoBehaviour
{
    private void Awake()
    {
    }

    public void CloseBtn()
    {
    }

    public void OpenBtn()
    {
    }

    /// <summary>
    /// Public, so Unity serializes it and it can be assigned in the Inspector.
    /// </summary>
    public GameObject objectToSetInactive;
    private CameraController cameraController;
}
