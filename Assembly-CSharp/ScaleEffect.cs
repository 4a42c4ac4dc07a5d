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

    private float elapsed;

    void Update()
    {
        if (elapsed < scalingTime)
        {
            elapsed += Time.deltaTime;
            transform.localScale = Vector3.one * Mathf.MoveTowards(transform.localScale.x, targetScale, scalingSpeed * Time.deltaTime);
        }
    }
}
