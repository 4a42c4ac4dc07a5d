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
		healthScript = GetComponent<Health>();
		mySpriteRenderer = GetComponent<SpriteRenderer>();
	}

	private void Start()
	{
	}

	private void Update()
	{
		CheckHealth();
	}

	/// <summary>
	/// The bar fills by the health left; the sprite is that of the lowest damage level (tankDamage,
	/// from high to low) that the health has fallen to.
	/// </summary>
	private void CheckHealth()
	{
		healthBarImg.fillAmount = healthScript.CurrentHealth / healthScript.myStructureHealth.statMaxHealth / numbToDivideHealthBy;
		for (int i = 0; i < tankDamage.Length; i++)
		{
			if (healthScript.CurrentHealth <= tankDamage[i])
			{
				mySpriteRenderer.sprite = tankDamageSprites[i];
			}
		}
	}

}
