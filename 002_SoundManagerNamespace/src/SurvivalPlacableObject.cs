using System.Collections;
using UnityEngine;
using TMPro;

/// <summary>
/// Component for a defence the player buys with a listed price and then places.
/// </summary>
public class SurvivalPlacableObject : MonoBehaviour
{
    public TextMeshProUGUI priceTxt;

    /// <summary>
    /// Price of this defence, shown in priceTxt.
    /// </summary>
    public int price;

    private MoneyManager moneyManager;

	private LayerMask layerMask;

	public GameObject objectToSpawn;

	/// <summary>
	/// Private, so it starts false on each new instance.
	/// </summary>
	private bool illegalPlacement;

	private SpriteRenderer spriteRenderer;

    public AudioSource buyItemConfirmationSound;

	public AudioSource buyItemErrorSound;

	public GameObject cantAffordTxt;

	/// <summary>
	/// Unity calls Awake before Start, so Start can rely on anything set up here.
	/// </summary>
	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void OnDisable()
	{
	}

	public void BuyPlaceableObject()
	{
	}

	private void Update()
	{
	}

	private IEnumerator WaitForSeconds()
	{
		return null;
	}

}
