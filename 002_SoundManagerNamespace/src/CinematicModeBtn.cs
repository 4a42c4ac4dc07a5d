using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CinematicModeBtn : MonoBehaviour
{
    public Sprite turnedOn;
    public Sprite turnedOff;
    private Image _image;
    /// <summary>
    /// Starts false, so cinematic mode is off on load.
    /// </summary>
    private bool _isTurnedOn; // Flag that is true when cinematic mode is activated
    private Canvas _canvas; // Canvas of cinematic mode button
    /// <summary>
    /// Interface elements hidden or shown together when the mode toggles.
    /// </summary>
    private RectTransform[] _userInterfaceElements;


    private void Start()
    {
       
    }

    public void CinematicModeBtnClicked()
    {
        
    }
}
