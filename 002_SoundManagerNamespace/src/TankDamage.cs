using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tracks a tank's health and its damage display.
/// </summary>
public class TankDamage : MonoBehaviour
{
	private Health healthScript;

	[SerializeField]
    private Sprite[] tankDamageSprites;

    private SpriteRenderer mySpriteRenderer;

    private Animator myAnimator;

    public Image healthBarImg;


    /// <summary>
    /// Integer, so zero is a possible value and must not be used as a divisor.
    /// </summary>
    public int numbToDivideHealthBy;

    public int[] tankDamage;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void CheckHealth()
	{
	}

}
