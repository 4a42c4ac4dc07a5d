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
		moneyManager = FindObjectOfType<MoneyManager>();
		layerMask = LayerMask.GetMask("Enemy");
	}

	private void Start()
	{
		priceTxt.text = price.ToString();
	}

	private void OnDisable()
	{
		cantAffordTxt.SetActive(false);
	}

	/// <summary>
	/// Pays for the defence and takes it up to be placed, or shows "can't afford" with the error
	/// sound.
	/// </summary>
	public void BuyPlaceableObject()
	{
		if (moneyManager.funds < price)
		{
			buyItemErrorSound.Play();
			StartCoroutine(ShowCantAfford());
			return;
		}
		moneyManager.AddMoney(-price);
		buyItemConfirmationSound.Play();
		spriteRenderer = Instantiate(objectToSpawn).GetComponent<SpriteRenderer>();
		FindObjectOfType<WeaponManager>().weaponInUse = false;
	}

	/// <summary>
	/// The defence taken up follows the touch and is set down where it is released; it shows red
	/// over an enemy, and released there it is given back for its price.
	/// </summary>
	private void Update()
	{
		if (spriteRenderer == null)
		{
			return;
		}
		bool touched = Input.touchCount > 0;
		Vector2 point = Camera.main.ScreenToWorldPoint(touched ? (Vector3)Input.GetTouch(0).position : Input.mousePosition);
		spriteRenderer.transform.position = point;
		illegalPlacement = Physics2D.Raycast(point, Vector2.zero, 0f, layerMask);
		spriteRenderer.color = illegalPlacement ? Color.red : Color.white;
		if (touched ? Input.GetTouch(0).phase == TouchPhase.Ended : !Input.GetMouseButton(0))
		{
			if (illegalPlacement)
			{
				moneyManager.AddMoney(price);
				Destroy(spriteRenderer.gameObject);
			}
			spriteRenderer = null;
			FindObjectOfType<WeaponManager>().weaponInUse = true;
		}
	}

	private IEnumerator ShowCantAfford()
	{
		cantAffordTxt.SetActive(true);
		yield return new WaitForSeconds(2f);
		cantAffordTxt.SetActive(false);
	}

}
