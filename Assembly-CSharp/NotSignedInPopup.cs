using UnityEngine;

public class NotSignedInPopup : MonoBehaviour
{
    public GameObject notSignedInPopup;

    /// <summary>
    /// Opens the popup's menu.
    /// </summary>
    public void OnClick_OpenMenu()
    {
        notSignedInPopup.SetActive(true);
    }
}
