using System.Collections;
using UnityEngine;

/// <summary>
/// Fades a target marker sprite over a duration.
/// </summary>
public class TargetSpriteFade : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;

    private float startTime;

    private float timeDuration;

	private void Awake()
	{
	}

	private void Update()
	{
	}

	private IEnumerator FadeOutAndDestroy()
	{
		return null;
	}

}
