using System.Collections;
using DigitalRuby.SoundManagerNamespace;
using UnityEngine;

public partial class GasDeathFade : MonoBehaviour
{
	private SpriteRenderer spriteRenderer;

	/// <summary>
	/// startTime and timeDuration together define the fade's progress from opaque to gone.
	/// </summary>
	private float startTime;

	private float timeDuration;

	/// <summary>
	/// Sound played during the gas death goes through this AudioManager.
	/// </summary>
	private AudioManager audioManager;

	/// <summary>
	/// A gas body fades out at once; a live unit carrying this waits for its death instead.
	/// </summary>
	private void Start()
	{
		this.spriteRenderer = base.GetComponent<SpriteRenderer>();
		if (base.GetComponent<Health>() == null)
		{
			this.startTime = Time.time;
			this.timeDuration = 1f;
			base.StartCoroutine(this.FadeOutAndDestroy());
		}
	}

	private void Update()
	{
		GasDeathFade.Fade(this.spriteRenderer, this.startTime, this.timeDuration);
	}

	/// <summary>
	/// Once a fade has a duration, the sprite goes from opaque to clear over it.
	/// </summary>
	public static void Fade(SpriteRenderer spriteRenderer, float startTime, float timeDuration)
	{
		if (timeDuration > 0f)
		{
			spriteRenderer.color = new Color(1f, 1f, 1f, 1f - (Time.time - startTime) / timeDuration);
		}
	}

	private IEnumerator FadeOutAndDestroy()
	{
		yield return new WaitForSeconds(this.timeDuration);
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
