using System;
using DG.Tweening;
using DigitalRuby.SoundManagerNamespace;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CustomLevelManager : MonoBehaviour
{
	private void Awake()
	{
	}

	private void Start()
	{
	}

	public void ConfigureSettingsLevel()
	{
	}

	public void PlayButtonClicked()
	{
	}

	public void PauseButtonClicked()
	{
	}

	public void SoundButtonClicked()
	{
	}

	public void ResumeButtonClicked()
	{
	}

	public void RestartButtonClicked()
	{
	}

	public void MainMenuButtonClicked()
	{
	}

	public void PlaceObjectAt(Vector3 position)
	{
	}

	public void RefreshPlacedObjects()
	{
	}

	public void SaveObjectPosition(float x, float y, string objectName)
	{
	}

	public void SaveBarrackLevel()
	{
	}

	public void SaveSmithLevel()
	{
	}

	public void UpdateBarrackCount()
	{
	}

	public void UpdateSmithCount()
	{
	}

	public void UpdateBunkerCount()
	{
	}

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
