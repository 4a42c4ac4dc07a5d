using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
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
		this.saveLoadManager = UnityEngine.Object.FindObjectOfType<SaveLoadManager>();
	}

	/// <summary>
	/// Shows the chosen level's name and the settings it was saved with.
	/// </summary>
	private void OnEnable()
	{
		this.levelData = PlayerPrefs.GetString(LoadLevelsMenuManager.key);
		SaveLoadSlot.loadGamePopupInfo = PlayerPrefs.GetString(LoadLevelsMenuManager.key + "info").Split(',');
		string[] info = SaveLoadSlot.loadGamePopupInfo;
		this.headlineTxt.text = PlayerPrefs.GetString(LoadLevelsMenuManager.key + "name");
		this.playerCountryImg.sprite = this.countryFlags[int.Parse(info[0])];
		this.enemyCountryImg.sprite = this.countryFlags[int.Parse(info[1])];
		this.startMoney.text = info[2];
		this.difficulty.text = info[3];
		this.mapType.text = info[4];
		this.mapLength.text = info[5];
		this.mapWeather.text = info[6];
	}

	/// <summary>
	/// The level's settings become the stored ones; from the levels menu the editor opens and builds
	/// the level, in the editor the level is built at once.
	/// </summary>
	public void LoadGameBtnClicked()
	{
		string[] info = SaveLoadSlot.loadGamePopupInfo;
		for (int i = 0; i < info.Length; i++)
		{
			PlayerPrefs.SetInt(CustomLevelManager.SettingKeys[i], int.Parse(info[i]));
		}
		if (this.isLevelsMenu)
		{
			SaveLoadManager.tempLoadLevelKey = LoadLevelsMenuManager.key;
			PlayerPrefs.SetInt("UserCreatedLevels", 1);
			SceneManager.LoadScene(1);
			return;
		}
		CustomLevelManager customLevelManager = UnityEngine.Object.FindObjectOfType<CustomLevelManager>();
		this.saveLoadManager.LoadLevel(LoadLevelsMenuManager.key);
		customLevelManager.ConfigureSettingsLevel();
		customLevelManager.RefreshPlacedObjects();
		base.gameObject.SetActive(false);
		this.saveLoadManager.LoadGamePopup.SetActive(false);
	}
}
