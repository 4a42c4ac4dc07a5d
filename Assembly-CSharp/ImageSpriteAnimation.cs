using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ImageSpriteAnimation : MonoBehaviour
{
	public int frameRate;

	/// <summary>
	/// The frames are shown on a UI Image, not on a SpriteRenderer.
	/// </summary>
	public Sprite[] imgs;

	private Image image;

	private int counter;

	private int maxLength;

	private float changeImageSpeed;

	private void Start()
	{
		image = GetComponent<Image>();
		maxLength = imgs.Length;
		changeImageSpeed = 1f / frameRate;
	}

	/// <summary>
	/// A new frame every changeImageSpeed seconds since the scene loaded, wrapping after maxLength.
	/// </summary>
	private void Update()
	{
		counter = (int)(Time.timeSinceLevelLoad / changeImageSpeed) % maxLength;
		image.sprite = imgs[counter];
	}

	public void DontPlayAgain()
	{
		enabled = false;
	}
}
