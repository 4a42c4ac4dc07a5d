using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LoadGamePopupUI : MonoBehaviour
{
	public TextMeshProUGUI headlineTxt;

	public Image playerCountryImg;

	public Image enemyCountryImg;

	public TextMeshProUGUI startMoney;

	public TextMeshProUGUI mapType;

	public TextMeshProUGUI mapLength;

	public TextMeshProUGUI mapWeather;

	public TextMeshProUGUI difficulty;

	public Sprite[] countryFlags;

	/// <summary>
	/// One popup class serves both the levels menu and the other load path.
	/// </summary>
	public bool isLevelsMenu;

	private string levelData;

	private SaveLoadManager saveLoadManager;

	/// <summary>
	/// Awake runs before OnEnable on first activation, so anything set here is available to
	/// OnEnable.
	/// </summary>
	private void Awake()
	{
	}

	private void OnEnable()
	{
	}

	public void LoadGameBtnClicked()
	{
	}
}
