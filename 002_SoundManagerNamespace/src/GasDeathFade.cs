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

	private void Start()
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
