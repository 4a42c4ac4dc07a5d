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
	}

	private void Update()
	{
	}

	public void DontPlayAgain()
	{
	}
}
