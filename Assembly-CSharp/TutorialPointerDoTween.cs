/*
 * Moves a UI pointer back and forth horizontally for as long as it is enabled. OnEnable builds a
 * new endlessly looping sequence, and OnDisable kills it.
 */
using DG.Tweening;
using UnityEngine;

public class TutorialPointerDoTween : MonoBehaviour
{
    private RectTransform _myRectTransform;
    private Sequence _sequence;

    [SerializeField] private float _startPositionX;
    [SerializeField] private float _endPositionX;
    [SerializeField] private float _duration;

    private void Awake()
    {
        _myRectTransform = GetComponent<RectTransform>();
    }

    private void OnEnable()
    {
        // Killing the old sequence first keeps a re-enable from stacking a second endless sequence
        // on the same RectTransform.
        KillSequence();

        _sequence = DOTween.Sequence();
        // A loop count of -1 repeats the sequence forever. Yoyo plays it forward and then backward
        // on alternate loops.
        _sequence.SetLoops(-1, LoopType.Yoyo);

        // Only x is replaced, so both targets keep the pointer's current anchored y.
        Vector3 startPosition = _myRectTransform.anchoredPosition;
        startPosition.x = _startPositionX;

        Vector3 endPosition = _myRectTransform.anchoredPosition;
        endPosition.x = _endPositionX;

        _sequence.Append(_myRectTransform.DOAnchorPos(startPosition, _duration));
        _sequence.Append(_myRectTransform.DOAnchorPos(endPosition, _duration));

        _sequence.SetUpdate(true); //To have the dotween animation, working even if Time.timeScale = 0f
        _sequence.Play();
    }

    private void OnDisable() //When hidden / set to false
    {
        KillSequence();
    }

    private void KillSequence()
    {
        // IsActive is false for a null or already killed sequence. This check therefore works
        // before the first OnEnable and after a previous kill.
        if(_sequence.IsActive())
            _sequence.Kill(false);
    }
}
