using System.Collections.Generic;
using System.Linq;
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
    private readonly List<RectTransform> _hidden = new List<RectTransform>();


    private void Start()
    {
        _image = GetComponent<Image>();
        _canvas = GetComponentInParent<Canvas>();
        _userInterfaceElements = new RectTransform[_canvas.transform.childCount];
        for (int i = 0; i < _userInterfaceElements.Length; i++)
        {
            _userInterfaceElements[i] = (RectTransform)_canvas.transform.GetChild(i);
        }
    }

    public void CinematicModeBtnClicked()
    {
        _isTurnedOn = !_isTurnedOn;
        if (_isTurnedOn)
        {
            // The element holding this button stays, so the mode can be turned off again; what is
            // already hidden is left out, so turning the mode off shows only what it hid.
            _hidden.AddRange(_userInterfaceElements.Where(e => !transform.IsChildOf(e) && e.gameObject.activeSelf));
        }
        _hidden.ForEach(element => element.gameObject.SetActive(!_isTurnedOn));
        if (!_isTurnedOn)
        {
            _hidden.Clear();
        }
        _image.sprite = _isTurnedOn ? turnedOn : turnedOff;
    }
}
