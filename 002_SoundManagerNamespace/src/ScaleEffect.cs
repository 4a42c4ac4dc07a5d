using UnityEngine;
using DG.Tweening;

/// <summary>
/// Holds serialized scaling settings, but Update does nothing.
/// </summary>
public class ScaleEffect : MonoBehaviour
{
    [SerializeField] private float scalingTime;
    [SerializeField] private float scalingSpeed;
    [SerializeField] private float targetScale;

    private float length;

    void Update()
    {
    }
}
