using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DigitalRuby.SoundManagerNamespace;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CustomLevelManager : MonoBehaviour
{
	private void Awake()
	{
		this.saveLoadManager = UnityEngine.Object.FindObjectOfType<SaveLoadManager>();
		this.customLevelEnemyGameHandler = UnityEngine.Object.FindObjectOfType<CustomLevelEnemyGameHandler>();
		this.gameManager = UnityEngine.Object.FindObjectOfType<GameManager>();
		// The menu sends the player back here once after a restart; its next visit stays in the menu.
		PlayerPrefs.SetInt("ExitingCreativeMode", 0);
		SaveLoadManager.objectsPlaced = new List<GameObject>();
		CustomLevelContinueManager.CurrentCustomLevel = CustomLevelContinueManager.CurrentCustomLevel ?? new UserGeneratedLevel();
		NavigationManager.currentScreen = Screen.CustomLevel;
		this.ConfigureSettingsLevel();
	}

	/// <summary>
	/// The level opens in design; a level kept for a restart, or chosen in the levels menu, is built
	/// again.
	/// </summary>
	private void Start()
	{
		this.designCanvas.SetActive(true);
		this.gameCanvas.SetActive(false);
		if (SaveLoadManager.tempLoadLevelKey != null)
		{
			this.saveLoadManager.LoadLevel(SaveLoadManager.tempLoadLevelKey);
			SaveLoadManager.tempLoadLevelKey = null;
			this.RefreshPlacedObjects();
		}
		// An online level is built from the server's data and played once the funds stand at its
		// start money.
		else if (UserAccountManager.onlineMode)
		{
			this.saveLoadManager.LoadLevel(null);
			this.Invoke("StartLevel", 0f);
		}
	}

	/// <summary>
	/// Reads the level's stored settings and shows only the map of its type and length and its
	/// weather.
	/// </summary>
	public void ConfigureSettingsLevel()
	{
		int[] settings = Array.ConvertAll(SettingKeys, key => PlayerPrefs.GetInt(key));
		// The rifleman, assault, machine gunner, special unit, tank, artillery and gas includes that
		// an upload sends, as the include buttons store them (included until left out).
		unitsAndFireSupportInclude = Array.ConvertAll(IncludeKeys, key => PlayerPrefs.GetInt(key, 1));
		levelPlayerCountry = settings[0];
		levelEnemyCountry = settings[1];
		levelStartMoney = settings[2];
		levelDifficulty = settings[3];
		levelMapType = settings[4];
		levelLength = settings[5];
		levelWeather = settings[6];
		this.startMoney = levelStartMoney;
		this.moneyPerWave = PlayerPrefs.GetInt("BattlefieldMoneyPerWave", this.moneyPerWave);
		for (int i = 0; i < this.mapTypes.Length; i++)
		{
			for (int j = 0; j < this.mapTypes[i].mapLengths.Length; j++)
			{
				this.mapTypes[i].mapLengths[j].SetActive(i == levelMapType && j == levelLength);
			}
		}
		for (int i = 0; i < this.weatherTypes.Length; i++)
		{
			this.weatherTypes[i].SetActive(i == levelWeather);
		}
	}

	/// <summary>
	/// The level is played only with start money, placed objects, a chosen difficulty and a bunker,
	/// and with no object being moved; each check that fails is flagged. Then the game canvas
	/// replaces the design canvas, the funds run on from the start money and the enemies come.
	/// </summary>
	public void PlayButtonClicked()
	{
		this.playButtonClicekdMoneyCheck = this.startMoney <= 0;
		this.playButtonClickedObjectPlaceCheck = SaveLoadManager.objectsPlaced.Count == 0;
		this.playButtonClickedDifficultyCheck = !PlayerPrefs.HasKey(SettingKeys[3]);
		this.playButtonClickedOnlyBunkerCheck = this.Placed<Bunker>() == 0;
		this.playButtonClickedRepositionCheck = this.draggingObjectBt;
		if (this.playButtonClicekdMoneyCheck || this.playButtonClickedObjectPlaceCheck || this.playButtonClickedDifficultyCheck || this.playButtonClickedOnlyBunkerCheck || this.playButtonClickedRepositionCheck)
		{
			return;
		}
		this.StartLevel();
	}

	private void StartLevel()
	{
		this.playButtonClicked = true;
		this.levelStarted = true;
		this.designCanvas.SetActive(false);
		this.gameCanvas.SetActive(true);
		this.customLevelEnemyGameHandler.StartEnemies();
		this.OnPlayButtonClicked?.Invoke();
	}

	public void PauseButtonClicked()
	{
		Time.timeScale = 0f;
		gameIsPaused = true;
		this.pauseMenuButtonClicked = true;
		this.pauseMenu.SetActive(true);
	}

	public void SoundButtonClicked()
	{
		this.muteSound = !this.muteSound;
		AudioListener.volume = this.muteSound ? 0f : 1f;
		this.SoundButton.sprite = this.muteSound ? this.soundButtonMuted : this.soundButtonNormal;
	}

	public void ResumeButtonClicked()
	{
		Time.timeScale = 1f;
		gameIsPaused = false;
		this.pauseMenuButtonClicked = false;
		this.pauseMenu.SetActive(false);
	}

	/// <summary>
	/// The level starts again as designed: it is kept, and the menu, told the player is exiting
	/// creative mode, opens the editor again, which builds it.
	/// </summary>
	public void RestartButtonClicked()
	{
		this.saveLoadManager.SaveLevel(RestartLevelKey, "");
		SaveLoadManager.tempLoadLevelKey = RestartLevelKey;
		PlayerPrefs.SetInt("ExitingCreativeMode", 1);
		this.ResumeButtonClicked();
		SceneManager.LoadScene(0);
	}

	public void MainMenuButtonClicked()
	{
		this.mainMenuButtonClicked = true;
		gameIsPaused = false;
		this.gameManager.MainMenuButtonClicked();
	}

	/// <summary>
	/// Puts the object being placed at the position and counts it among the level's placed objects.
	/// </summary>
	public void PlaceObjectAt(Vector3 position)
	{
		this.currentSelectedGameobject.transform.position = position;
		SaveLoadManager.objectsPlaced.Add(this.currentSelectedGameobject);
		this.holdingObjectToPlaceObject = false;
	}

	/// <summary>
	/// Placed objects leave placement and can be moved: each gets its reposition, idle until the
	/// object is dragged.
	/// </summary>
	public void RefreshPlacedObjects()
	{
		foreach (GameObject placed in SaveLoadManager.objectsPlaced)
		{
			if (placed.GetComponent<ObjectToReposition>() == null)
			{
				UnityEngine.Object.Destroy(placed.GetComponent<ObjectToPlace>());
				placed.AddComponent<ObjectToReposition>().enabled = false;
				placed.AddComponent<DraggableObject>();
			}
		}
	}

	public void SaveObjectPosition(float x, float y, string objectName)
	{
		PlayerPrefs.SetFloat(objectName + "X", x);
		PlayerPrefs.SetFloat(objectName + "Y", y);
	}

	public void SaveBarrackLevel()
	{
		PlayerPrefs.SetInt(this.currentSelectedGameobject.name + "Level", this.currentSelectedGameobject.GetComponent<HQBarrack>().barrackLvl);
	}

	public void SaveSmithLevel()
	{
		PlayerPrefs.SetInt(this.currentSelectedGameobject.name + "Level", this.currentSelectedGameobject.GetComponent<Smith>().smithLevel);
	}

	public void UpdateBarrackCount()
	{
		this.barrackCount = this.Placed<HQBarrack>();
	}

	public void UpdateSmithCount()
	{
		this.smithCount = this.Placed<Smith>();
	}

	public void UpdateBunkerCount()
	{
		this.bunkerCount = this.Placed<Bunker>();
	}

	private int Placed<T>()
	{
		return SaveLoadManager.objectsPlaced.Count(placed => placed.GetComponent<T>() != null);
	}

	/// <summary>
	/// The stored settings of a user level, in the order that a saved level keeps them.
	/// </summary>
	public static readonly string[] SettingKeys = { "BattlefieldCharacter", "BattlefieldEnemy", "BattlefieldStartMoney", "BattlefieldDifficulty", "BattlefieldMap", "BattlefieldMapLength", "BattlefieldWeather" };

	public static readonly string[] IncludeKeys = { "Infantry", "Assault", "Machine Gunners", "Special Units", "Light Tank", "Artillery", "Gas" };

	/// <summary>
	/// Where the designed level is kept while the editor restarts.
	/// </summary>
	public const string RestartLevelKey = "CustomLevelRestart";

	[HideInInspector]
	public int barrackCount;

	[HideInInspector]
	public int smithCount;

	[HideInInspector]
	public int bunkerCount;

	/// <summary>
	/// Static, so this value is shared by every instance and keeps its value when the scene is
	/// reloaded, not only while this object lives.
	/// </summary>
	public static int levelPlayerCountry;

	public static int levelEnemyCountry;

	public static int levelStartMoney;

	public static int levelDifficulty;

	public static int[] unitsAndFireSupportInclude;

	public static int levelMapType;

	public static int levelLength;

	public static int levelWeather;

	public static int levelCreativeGameType;

	private SaveLoadManager saveLoadManager;

	/// <summary>
	/// Each map type carries its own array of length variants, so a map is picked by type first and
	/// then by length.
	/// </summary>
	public CustomLevelManager.MapType[] mapTypes;

	public GameObject[] weatherTypes;

	public GameObject designCanvas;

	public GameObject gameCanvas;

	public GameObject currentSelectedGameobject;

	[HideInInspector]
	public bool isBeingHeld;

	private CustomLevelEnemyGameHandler customLevelEnemyGameHandler;

	private CameraController cameraController;

	private GameManager gameManager;

	private AudioManager audioManager;

	private bool playMusicOnce;

	/// <summary>
	/// Static so any script can read the pause state without holding a reference to this manager.
	/// </summary>
	[HideInInspector]
	public static bool gameIsPaused;

	private bool muteSound;

	public Sprite soundButtonNormal;

	public Sprite soundButtonMuted;

	public Image SoundButton;

	public GameObject pauseMenu;

	[HideInInspector]
	public bool mainMenuButtonClicked;

	[HideInInspector]
	public bool playButtonClicked;

	[HideInInspector]
	public bool playButtonClickedOnlyBunkerCheck;

	[HideInInspector]
	public bool playButtonClickedRepositionCheck;

	public Button playButton;

	[HideInInspector]
	public int uniqueNameID;

	[HideInInspector]
	public bool holdingObjectToPlaceObject;

	[HideInInspector]
	public bool pauseMenuButtonClicked;

	[HideInInspector]
	public bool playButtonClicekdMoneyCheck;

	[HideInInspector]
	public bool playButtonClickedObjectPlaceCheck;

	[HideInInspector]
	public bool playButtonClickedDifficultyCheck;

	public CustomLevelManager.TrenchAttackBtnImages[] trenchAttackBtnImages;

	/// <summary>
	/// Public delegate that any class can subscribe to. It is null while nothing is subscribed, so
	/// invoking it needs a null check.
	/// </summary>
	public Action OnPlayButtonClicked;

	public GameObject buildMenu;

	[HideInInspector]
	public bool draggingObjectBt;

	[HideInInspector]
	public bool ready;

	[HideInInspector]
	public bool levelStarted;

	public int startMoney;

	public WaveManager waveManager;

	public int moneyPerWave;

	public float dragSpeed;

	/// <summary>
	/// Serializable so Unity can show and edit arrays of this type in the Inspector.
	/// </summary>
	[Serializable]
		public class MapType
		{
			public string mapTypeName;

			public GameObject[] mapLengths;
		}

		[Serializable]
		public class TrenchAttackBtnImages
		{
			public string countryName;

			public int countryID;

			public Sprite[] attackBtnImages;
		}

}
