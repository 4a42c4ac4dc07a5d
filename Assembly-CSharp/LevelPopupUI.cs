/*
 * Shows one downloaded online level in a popup and lets the player play or delete it. On each
 * enable, LoadLevelData parses the level's row from the downloaded list, keeps its settings in
 * static fields and fills the texts and images. PlayBtnClicked then reads those fields and the row
 * again and passes them to the pause menu, the browser and PlayerPrefs. It asks the server to
 * count a view and loads scene 1. DeleteBtnClicked asks the server to delete the level and
 * refreshes the list through the online levels panel.
 */
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class LevelPopupUI : MonoBehaviour
{
	/// <summary>
	/// Static, so every popup instance shares these values; PlayBtnClicked uses whatever the last
	/// LoadLevelData call stored, which belongs to this level only once the popup has been enabled
	/// for it.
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
	/// Serves both as the index of the level's row in the downloaded list and as the ID sent to the
	/// server for views and deletion.
	/// </summary>
	public int levelID;

	public int levelCreatorUserID;

	public bool isUserFavorite;

	public bool isReported;

	/// <summary>
	/// Passed on as it is to UserAccountManager.serverLevelData when play starts; nothing here
	/// fills it besides the LoadedLevelData setter.
	/// </summary>
	private string loadedLevelData;

	public LoadingScreen loadingScreen;

	public string LoadedLevelData
	{
		get
		{
			return loadedLevelData;
		}
		set
		{
			loadedLevelData = value;
		}
	}

	private void OnEnable()
	{
		LoadLevelData();
	}

	/// <summary>
	/// Shows the level's row as downloaded; only its creator sees the delete button.
	/// </summary>
	private void LoadLevelData()
	{
		string[] row = DownloadedTools.downloadedLevelListDataArr[levelID];
		// The row must hold 14 cells from SettingsColumn on, each an integer: int.Parse throws on
		// any other text, and a shorter row fails at settings[13].
		int[] settings = row.Skip(OnlineLevelsManagerUI.SettingsColumn).Take(14).Select(int.Parse).ToArray();
		levelPlayerCountry = settings[0];
		levelEnemyCountry = settings[1];
		levelStartMoney = settings[2];
		levelDifficulty = settings[3];
		levelIncludeRifleman = settings[4];
		levelIncludeAssault = settings[5];
		levelIncludeMachinegunner = settings[6];
		levelIncludeSpecialunit = settings[7];
		levelIncludeTank = settings[8];
		levelIncludeArtillery = settings[9];
		levelIncludeGas = settings[10];
		levelMapType = settings[11];
		levelLength = settings[12];
		levelWeather = settings[13];
		// Country codes index the flag array directly, so code 2 shows countryFlags[2].
		playerCountryImg.sprite = countryFlags[levelPlayerCountry];
		enemyCountryImg.sprite = countryFlags[levelEnemyCountry];
		levelNameTxt.text = row[3];
		levelDescriptionTxt.text = row[4];
		levelCreateDateTxt.text = row[5];
		levelCreatorUsernameTxt.text = row[1];
		levelTotalLikesTxt.text = "Level Likes: " + row[OnlineLevelsManagerUI.LikesColumn];
		levelTotalViewsTxt.text = "Level Views: " + row[OnlineLevelsManagerUI.ViewsColumn];
		// The creator's picture cell is an index into the manager's profile picture array.
		levelCreatorProfileImg.sprite = onlineLevelsPanelUI.onlineLevelsManagerUI.userProfilePictureImgs[int.Parse(row[OnlineLevelsManagerUI.CreatorPictureColumn])];
		levelStartMoneyTxt.text = levelStartMoney.ToString();
		levelMapTypeTxt.text = levelMapType.ToString();
		levelLengthTxt.text = levelLength.ToString();
		levelWeatherTxt.text = levelWeather.ToString();
		levelDifficultyTxt.text = levelDifficulty.ToString();
		buttonDeleteLevel.SetActive(row[1] == Utilities.username);
	}

	/// <summary>
	/// Hands the level to the level scene as an online level and marks where the browser was left;
	/// once the server has counted the view, the loading screen loads the level.
	/// </summary>
	public void PlayBtnClicked()
	{
		string[] row = DownloadedTools.downloadedLevelListDataArr[levelID];
		OnlineLevelsManagerUI.returnedFromLevel = true;
		OnlineLevelsManagerUI.returnedFromLevelID = levelID;
		OnlineLevelsManagerUI.returnedFromLevelLevelsGridScrollRectPos = onlineLevelsPanelUI.levelsGrid.GetComponent<RectTransform>().anchoredPosition.y;
		PauseMenuOnlineCreativeUI.levelID = levelID;
		PauseMenuOnlineCreativeUI.levelCreatorUserID = levelCreatorUserID;
		PauseMenuOnlineCreativeUI.levelCreatorUsername = row[1];
		PauseMenuOnlineCreativeUI.levelName = row[3];
		PauseMenuOnlineCreativeUI.levelCreateDate = row[5];
		PauseMenuOnlineCreativeUI.levelCreatorImageSprite = levelCreatorProfileImg.sprite;
		PauseMenuOnlineCreativeUI.levelLikes = int.Parse(row[OnlineLevelsManagerUI.LikesColumn]);
		PauseMenuOnlineCreativeUI.levelViews = int.Parse(row[OnlineLevelsManagerUI.ViewsColumn]);
		PauseMenuOnlineCreativeUI.userHasFavoritedLevel = isUserFavorite;
		PauseMenuOnlineCreativeUI.userHasReportedLevel = isReported;
		UserAccountManager.onlineMode = true;
		UserAccountManager.serverLevelData = LoadedLevelData;
		// The level scene holds the user level with this level's countries, money, difficulty, map,
		// length and weather.
		PlayerPrefs.SetInt("UserCreatedLevels", 1);
		// Index i here must match CustomLevelManager.SettingKeys[i]. The load game popup writes
		// its saved info in the same order (player country, enemy country, money, difficulty, map
		// type, length, weather), so both paths fill the same keys.
		int[] settings = { levelPlayerCountry, levelEnemyCountry, levelStartMoney, levelDifficulty, levelMapType, levelLength, levelWeather };
		for (int i = 0; i < settings.Length; i++)
		{
			PlayerPrefs.SetInt(CustomLevelManager.SettingKeys[i], settings[i]);
		}
		// Both outcomes load scene 1, so a failed view count does not keep the player out; on
		// success the server's reply replaces the count parsed from the row.
		StartCoroutine(this.PostAndGetRequest(Utilities.TorsaNiaDatabaseLink + "Add_Level_View.php", Utilities.Body("levelID", levelID.ToString()),
			error => loadingScreen.LoadLevel(1),
			views =>
			{
				PauseMenuOnlineCreativeUI.levelViews = int.Parse(views);
				loadingScreen.LoadLevel(1);
			}));
	}

	public void ReportBtnClicked()
	{
		panelReport.SetActive(true);
	}

	/// <summary>
	/// Deletes the creator's level from the server, shows that it is deleted and loads the list
	/// again without it.
	/// </summary>
	public void DeleteBtnClicked()
	{
		// The request carries the user's name and ID token with the level ID; on error the message
		// is only printed and the popup stays as it is.
		StartCoroutine(this.PostAndGetRequest(Utilities.TorsaNiaDatabaseLink + "Delete_Level.php",
			Utilities.Body("username", Utilities.username, "idtoken", Utilities.userIdToken, "levelID", levelID.ToString()),
			error => print("Error deleting the level: " + error),
			success =>
			{
				panelDeleteLevel.SetActive(true);
				onlineLevelsPanelUI.DropDownBtnClicked();
			}));
	}
}
