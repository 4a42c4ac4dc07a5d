using UnityEngine;

public class NotSignedInPopup : MonoBehaviour
{
    public GameObject notSignedInPopup;

    public void OnClick_OpenMenu()
    {
    }
}
