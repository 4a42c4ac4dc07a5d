using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a unit button's identity, spawn count and prices, and the three sprites it swaps between:
/// normal, can't afford and locked.
/// </summary>
public class UnitID : MonoBehaviour
{
	private void Awake()
	{
		moneyManager = FindObjectOfType<MoneyManager>();
		soldierSpawnerScript = FindObjectOfType<SoldierSpawner>();
	}

	private void Update()
	{
		// A unit left out of the level shows locked; otherwise the funds decide.
		Image image = GetComponent<Image>();
		if (!includeUnit)
		{
			image.sprite = lockedUnitSprite;
		}
		else if (moneyManager.funds < unitPrice)
		{
			image.sprite = cantAffordUnitSprite;
		}
		else
		{
			image.sprite = normalUnitSprite;
		}
	}

	/// <summary>
	/// The button's click: an included unit the player can afford is paid for and spawned.
	/// </summary>
	public void AssignID()
	{
		if (includeUnit && moneyManager.funds >= unitPrice)
		{
			moneyManager.AddMoney(-unitPrice);
			BattleStatistics.MoneySpent += unitPrice;
			GameStatistics.SaveMoneySpent(unitPrice);
			soldierSpawnerScript.SpawnUnits(UnitIdentification, amountOfUnitsToSpawn);
		}
	}

	private SoldierSpawner soldierSpawnerScript;

	public string unitNameSaved;

	public int UnitIdentification;

	public int amountOfUnitsToSpawn;

	public int unitPrice;

	/// <summary>
	/// An array separate from unitPrice, so prices can differ from those that unitPrice holds.
	/// </summary>
	public int[] creativeAndSurvivalUnitPrice;

	public bool includeUnit;

	private MoneyManager moneyManager;

	public Sprite normalUnitSprite;

	public Sprite cantAffordUnitSprite;

	public Sprite lockedUnitSprite;

	/// <summary>
	/// Creative sprite arrays sit beside the single normal and can't-afford sprites and are kept as
	/// separate fields.
	/// </summary>
	public Sprite[] creativeNormalUnitSprite;

	public Sprite[] creativeCantAffordUnitSprite;

	public Text moneyText;

	public GameObject SentryButton;

	public GameObject OneShotArtilleryButton;

	private int choosenCountry;
}
