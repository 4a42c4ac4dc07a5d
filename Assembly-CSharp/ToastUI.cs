/*
 * Plays a short animated message each time its object becomes active. OnEnable resets scale,
 * position and colors, then starts the pulse, move and fade tweens together. Display restarts the
 * animation by deactivating and reactivating the object. Each tween uses SetUpdate(true), so it
 * runs on unscaled time and still plays when Time.timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

//Toast: A simple feedback message displayed to users
public class ToastUI : MonoBehaviour
{
    //References
    private RectTransform _rectTransform;
    private Image _imageBackground;
    private TextMeshProUGUI _textErrorMessage;

    [Header("PULSE SETTINGS")]
    [SerializeField] private float _defaultSize;
    [SerializeField] private float _newSize;
    [SerializeField] private float _pulseDuration;

    [Header("MOVE SETTINGS")]
    [SerializeField] private Vector2 _startPosition;
    [SerializeField] private Vector2 _endPosition;
    [SerializeField] private float _moveDuration;

    [Header("FADE SETTINGS")]
    [SerializeField] private float _fadeStartDelay;
    [SerializeField] private float _fadeDuration;

    /// <summary>
    /// Awake runs before OnEnable on the same object, so these references are set before the first
    /// ResetToDefault uses them.
    /// </summary>
    private void Awake()
    {
        _rectTransform = GetComponent<RectTransform>();
        _imageBackground = GetComponent<Image>();
        _textErrorMessage = GetComponentInChildren<TextMeshProUGUI>();
    }

    private void OnEnable()
    {
        ResetToDefault();
        Pulse();
        Move();
        Fade();
    }

    /// <summary>
    /// Hiding first makes OnEnable run on every call, so a toast already playing starts over.
    /// </summary>
    public void Display()
    {
        Hide();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void ResetToDefault() //Reset to default setting
    {
        _rectTransform.localScale = Vector2.one * _defaultSize;
        _rectTransform.anchoredPosition = _startPosition;

        // Only alpha is restored on the background, keeping its editor RGB and undoing the last
        // fade. The text is forced to opaque black.
        _imageBackground.color = new Color(_imageBackground.color.r, _imageBackground.color.g, _imageBackground.color.b, 1f);
        _textErrorMessage.color = new Color(0f, 0f, 0f, 1f);
    }

    private Tween _pulseTween;
    private void Pulse() //Show the message with pulse animation
    {
        // A pulse still running from the previous display is killed without jumping to its end, so
        // two scale tweens never fight.
        if (_pulseTween.IsActive())
            _pulseTween.Kill(false);

        // Two Yoyo loops grow the toast to _newSize and then shrink it back to _defaultSize. A 0.2
        // s duration makes the whole pulse 0.4 s.
        _pulseTween = _rectTransform.DOScale(Vector2.one * _newSize, _pulseDuration)
            .SetUpdate(true)
            .SetEase(Ease.InOutQuad)
            .SetLoops(2, LoopType.Yoyo);

        _pulseTween.Play();
    }

    private Tween _moveTween;
    private void Move() //Move the message
    {
        if (_moveTween.IsActive())
            _moveTween.Kill(false);

        _moveTween = _rectTransform.DOAnchorPos(_endPosition, _moveDuration)
            .SetUpdate(true)
            .SetEase(Ease.OutQuad);

        _moveTween.Play();
    }

    private Tween _fadeBackgroundTween;
    private Tween _fadeTextTween;
    private void Fade() //Fade out the message
    {
        if (_fadeBackgroundTween.IsActive())
            _fadeBackgroundTween.Kill(false);

        if (_fadeTextTween.IsActive())
            _fadeTextTween.Kill(false);

        // Both fades wait _fadeStartDelay and then take _fadeDuration, so with 1 and 0.5 the toast
        // is invisible after 1.5 s. It stays active until Hide or Display is called.
        _fadeBackgroundTween = _imageBackground.DOFade(0f, _fadeDuration)
            .SetDelay(_fadeStartDelay)
            .SetUpdate(true);

        _fadeTextTween = _textErrorMessage.DOFade(0f, _fadeDuration)
            .SetDelay(_fadeStartDelay)
            .SetUpdate(true);

        _fadeBackgroundTween.Play();
        _fadeTextTween.Play();
    }
}
