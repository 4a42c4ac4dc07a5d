using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class LevelPopupUI : MonoBehaviour
{
	/// <summary>
	/// These level settings are static, so every LevelPopupUI instance shares one copy and opening
	/// a second popup overwrites the first's values.
	/// </summary>
	private static int levelPlayerCountry;

	private static int levelEnemyCountry;

	private static int levelStartMoney;

	private static int levelDifficulty;

	private static int levelIncludeRifleman;

	private static int levelIncludeAssault;

	private static int levelIncludeMachinegunner;

	private static int levelIncludeSpecialunit;

	private static int levelIncludeTank;

	private static int levelIncludeArtillery;

	private static int levelIncludeGas;

	private static int levelMapType;

	private static int levelLength;

	private static int levelWeather;

	public GameObject panelReport;

	public GameObject panelDeleteLevel;

	public GameObject buttonDeleteLevel;

	public Sprite[] countryFlags;

	public OnlineLevelsPanelUI onlineLevelsPanelUI;

	public Image playerCountryImg;

	public Image enemyCountryImg;

	public TextMeshProUGUI levelNameTxt;

	public TextMeshProUGUI levelDescriptionTxt;

	public TextMeshProUGUI levelTotalLikesTxt;

	public TextMeshProUGUI levelTotalViewsTxt;

	public TextMeshProUGUI levelCreateDateTxt;

	public Image levelCreatorProfileImg;

	public TextMeshProUGUI levelCreatorUsernameTxt;

	public TextMeshProUGUI levelStartMoneyTxt;

	public TextMeshProUGUI levelMapTypeTxt;

	public TextMeshProUGUI levelLengthTxt;

	public TextMeshProUGUI levelWeatherTxt;

	public TextMeshProUGUI levelDifficultyTxt;

	/// <summary>
	/// levelID and levelCreatorUserID are per instance, unlike the static level settings above.
	/// </summary>
	public int levelID;

	public int levelCreatorUserID;

	public bool isUserFavorite;

	public bool isReported;

	private string loadedLevelData;

	public LoadingScreen loadingScreen;

	/// <summary>
	/// The backing field loadedLevelData is private, so other classes reach the level data only
	/// through this property.
	/// </summary>
	public string LoadedLevelData
	{
		get
		{
			return null;
		}
		set
		{
		}
	}

	/// <summary>
	/// OnEnable runs each time the popup is activated, not only once, so repeated openings reach
	/// this method again.
	/// </summary>
	private void OnEnable()
	{
	}

	private void LoadLevelData()
	{
	}

	public void PlayBtnClicked()
	{
	}

	public void ReportBtnClicked()
	{
	}

	public void DeleteBtnClicked()
	{
	}
}
