using UnityEngine;
using DG.Tweening;

/// <summary>
/// Scales toward targetScale at scalingSpeed per second for the first scalingTime seconds.
/// </summary>
public class ScaleEffect : MonoBehaviour
{
    [SerializeField] private float scalingTime;
    [SerializeField] private float scalingSpeed;
    [SerializeField] private float targetScale;

    private float length;

    void Update()
    {
        // length is how long it has scaled so far.
        if (length < scalingTime)
        {
            length += Time.deltaTime;
            transform.localScale = Vector3.one * Mathf.MoveTowards(transform.localScale.x, targetScale, scalingSpeed * Time.deltaTime);
        }
    }
}
