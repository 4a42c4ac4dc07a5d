/*
 * Fades the sprite over one second by handing its renderer, start time and duration to
 * GasDeathFade.Fade every frame, while a coroutine started in Awake destroys the object once that
 * second ends.
 */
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
		spriteRenderer = GetComponent<SpriteRenderer>();
		startTime = Time.time;
		timeDuration = 1f;
		StartCoroutine(FadeOutAndDestroy());
	}

	private void Update()
	{
		GasDeathFade.Fade(spriteRenderer, startTime, timeDuration);
	}

	private IEnumerator FadeOutAndDestroy()
	{
		yield return new WaitForSeconds(timeDuration);
		Destroy(gameObject);
	}

}
