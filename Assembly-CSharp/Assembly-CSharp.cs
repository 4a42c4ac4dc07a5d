using System;
using System.Linq;
using System.Runtime;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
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

/// <summary>
/// Walks the player through name, then description, then a final upload popup, with separate popups
/// for success, error, no internet and not signed in.
/// </summary>
public class UploadLevelUI : MonoBehaviour
{
	/// <summary>
	/// How long after an upload another one waits.
	/// </summary>
	public const int MinutesBetweenUploads = 5;

	public void SetCharactersLeftText()
	{
		levelNameCharactersLeftTxt.text = InputFieldCharactersLeft(levelNameInputField).ToString();
		levelDescriptionCharactersLeftTxt.text = InputFieldCharactersLeft(levelDescriptionInputField).ToString();
	}

	/// <summary>
	/// An empty name is refused; a name is kept with its profane words masked.
	/// </summary>
	public void EnterLevelNamePopupNextBtnClicked()
	{
		if (levelNameInputField.text.Trim() == "")
		{
			levelNameInputFieldErrorTxt.text = "Please enter a level name";
			return;
		}
		levelNameInputFieldErrorTxt.text = "";
		levelNameInputField.text = _profanityFilter.FilterWords(levelNameInputField.text.Trim());
		enterLevelNamePopup.SetActive(false);
		enterLevelDescriptionPopup.SetActive(true);
	}

	/// <summary>
	/// The final popup shows the name, the masked description and the level's settings and flags
	/// as the editor left them.
	/// </summary>
	public void EnterLevelDescriptionNextBtnClicked()
	{
		levelDescriptionInputField.text = _profanityFilter.FilterWords(levelDescriptionInputField.text.Trim());
		finalLevelNameTxt.text = levelNameInputField.text;
		finalLevelDescriptionTxt.text = levelDescriptionInputField.text;
		textLevelMoney.text = CustomLevelManager.levelStartMoney.ToString();
		textLevelMaptype.text = CustomLevelManager.levelMapType.ToString();
		textLevelLength.text = CustomLevelManager.levelLength.ToString();
		textLevelWeather.text = CustomLevelManager.levelWeather.ToString();
		textLevelDifficulty.text = CustomLevelManager.levelDifficulty.ToString();
		imageLevelCountryPlayer.sprite = countryFlags[CustomLevelManager.levelPlayerCountry];
		imageLevelCountryEnemy.sprite = countryFlags[CustomLevelManager.levelEnemyCountry];
		enterLevelDescriptionPopup.SetActive(false);
		uploadLevelPopup.SetActive(true);
	}

	/// <summary>
	/// Signed in, and not within the wait after the last upload, the level goes up once the server
	/// answers at all.
	/// </summary>
	public void UploadLevelBtnClicked()
	{
		if (!Utilities.userSignedIn)
		{
			notSignedInWindow.SetActive(true);
			return;
		}
		if (DateTime.Now < levelUploadedTime.AddMinutes(MinutesBetweenUploads))
		{
			WaitBeforeNextUpload.SetActive(true);
			return;
		}
		uploadLevelBtn.interactable = false;
		string settings = string.Join(",", new[] { CustomLevelManager.levelPlayerCountry, CustomLevelManager.levelEnemyCountry, CustomLevelManager.levelStartMoney, CustomLevelManager.levelDifficulty }
			.Concat(CustomLevelManager.unitsAndFireSupportInclude).Concat(new[] { CustomLevelManager.levelMapType, CustomLevelManager.levelLength, CustomLevelManager.levelWeather }));
		StartCoroutine(this.PostAndGetRequest(Utilities.TorsaNiaDatabaseLink + "Server_Status.php", Utilities.Body(),
			error =>
			{
				uploadLevelBtn.interactable = true;
				uploadLevelNoInternetErrorPopup.SetActive(true);
			},
			status => StartCoroutine(this.PostAndGetRequest(Utilities.TorsaNiaDatabaseLink + "Upload_Level.php",
				Utilities.Body("username", Utilities.username, "idtoken", Utilities.userIdToken, "levelName", levelNameInputField.text,
					"levelDescription", levelDescriptionInputField.text, "levelSettings", settings, "levelData", SaveLoadManager.loadedLevelData),
				UploadLevelError, UploadLevelSuccess))));
	}

	/// <summary>
	/// Returns 0 as written, so any characters-left text built from it shows 0.
	/// </summary>
	private int InputFieldCharactersLeft(TMP_InputField inputField)
	{
		return inputField.characterLimit - inputField.text.Length;
	}

	/// <summary>
	/// Each opening starts at the name step.
	/// </summary>
	private void OnEnable()
	{
		_profanityFilter = new ProfanityFilter();
		enterLevelNamePopup.SetActive(true);
		SetCharactersLeftText();
	}

	private void UploadLevelError(string error)
	{
		uploadLevelBtn.interactable = true;
		uploadLevelErrorPopup.SetActive(true);
	}

	private void UploadLevelSuccess(string success)
	{
		levelUploadedTime = DateTime.Now;
		uploadLevelBtn.interactable = true;
		uploadLevelPopup.SetActive(false);
		uploadLevelSuccessPopup.SetActive(true);
	}

	public TextMeshProUGUI textLevelMoney;

	public TextMeshProUGUI textLevelMaptype;

	public TextMeshProUGUI textLevelLength;

	public TextMeshProUGUI textLevelWeather;

	public TextMeshProUGUI textLevelDifficulty;

	public Image imageLevelCountryPlayer;

	public Image imageLevelCountryEnemy;

	public GameObject WaitBeforeNextUpload;

	public Sprite[] countryFlags;

	public GameObject enterLevelNamePopup;

	public GameObject enterLevelDescriptionPopup;

	public GameObject uploadLevelPopup;

	public GameObject uploadLevelSuccessPopup;

	public GameObject uploadLevelErrorPopup;

	public GameObject uploadLevelNoInternetErrorPopup;

	public GameObject notSignedInWindow;

	public TMP_InputField levelNameInputField;

	public TMP_InputField levelDescriptionInputField;

	public TextMeshProUGUI levelNameInputFieldErrorTxt;

	public TextMeshProUGUI levelDescriptionInputFieldErrorTxt;

	public TextMeshProUGUI levelNameCharactersLeftTxt;

	public TextMeshProUGUI levelDescriptionCharactersLeftTxt;

	public TextMeshProUGUI finalLevelNameTxt;

	public TextMeshProUGUI finalLevelDescriptionTxt;

	public Button uploadLevelBtn;

	public TextMeshProUGUI uploadLevelBtnTxt;

	private ProfanityFilter _profanityFilter;

	/// <summary>
	/// Kept as a DateTime alongside WaitBeforeNextUpload, the object that gates a further upload.
	/// </summary>
	private DateTime levelUploadedTime;
}

/// <summary>
/// Chooses between the sign-in, my-account, no-internet and auto-sign-in windows when the account
/// button is used.
/// </summary>
public class UserAccountManager : MonoBehaviour
{
	public static UserAccountManager instance;

	public static bool onlineMode;

	public static string serverLevelData;

	/// <summary>
	/// The server's time in milliseconds when the account's data last came down; 0 until then.
	/// </summary>
	public static long lastTimestamp;

	public static int gateCodeNumber;

	public static string levelDataPath;

	public const string AutoSignInTokenKey = "AutoSignInToken";

	/// <summary>
	/// The first manager of a scene is the instance; one added beside another (ResetPasswordUI adds
	/// its own) only serves its requests.
	/// </summary>
	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		_localDataCloudDataManager = FindObjectOfType<LocalDataCloudDataManager>();
	}

	private void Start()
	{
		if (this != instance)
		{
			return;
		}
		ShowAccountPicture();
		autoSignInWindow.SetActive(User.CurrentUser == null && PlayerPrefs.HasKey(AutoSignInTokenKey));
	}

	/// <summary>
	/// Asks the server first: my account when signed in, the sign-in window when not, the no-internet
	/// window when the server does not answer.
	/// </summary>
	public void UserBtnClicked()
	{
		StartCoroutine(this.PostAndGetRequest(Utilities.TorsaNiaDatabaseLink + "Server_Status.php", Utilities.Body(),
			error => noInternetErrorWindow.SetActive(true),
			success => (User.CurrentUser != null ? myAccountWindow : signInOrCreateAccountWindow).SetActive(true)));
	}

	/// <summary>
	/// Makes the user of a sign-in reply the current, logged-in user, unless the server names a newer
	/// application version than this one; returns whether it did.
	/// </summary>
	public bool SignInUser(string signInReply, string applicationVersion)
	{
		SimpleJSON.JSONNode reply = SimpleJSON.JSONNode.Parse(signInReply);
		if (reply["applicationVersion"].Value != applicationVersion)
		{
			return false;
		}
		User user = new User
		{
			IsLoggedIn = true,
			Name = reply["username"].Value,
			Email = reply["email"].Value,
			CreationDate = reply["creationDate"].Value,
			ProfImg = profilePictureSprites[reply["profilePicture"].AsInt].texture
		};
		User.LoadedUsers.Add(user);
		User.CurrentUser = user;
		Utilities.userSignedIn = true;
		Utilities.username = user.Name;
		Utilities.userIdToken = reply["idtoken"].Value;
		ShowAccountPicture();
		return true;
	}

	public void LogOutUser()
	{
		User.LoadedUsers.Remove(User.CurrentUser);
		User.CurrentUser = null;
		Utilities.userSignedIn = false;
		Utilities.username = Utilities.userIdToken = null;
		lastTimestamp = 0;
		PlayerPrefs.DeleteKey(AutoSignInTokenKey);
		ShowAccountPicture();
	}

	/// <summary>
	/// The account button shows the signed-in user's picture, or the default one.
	/// </summary>
	private void ShowAccountPicture()
	{
		Sprite userPicture = Array.Find(profilePictureSprites, sprite => User.CurrentUser != null && sprite.texture == User.CurrentUser.ProfImg);
		accountBtnImg.sprite = userPicture != null ? userPicture : defaultAccountImgSprite;
	}

	public System.Collections.IEnumerator ResetPassword(string email, Action<string> onError, Action<string> onSuccess)
	{
		return this.PostAndGetRequest(Utilities.TorsaNiaDatabaseLink + "Reset_Password.php", Utilities.Body("email", email), onError, onSuccess);
	}

	/// <summary>
	/// Fetches the account's data: the server's time, and the cloud data that replaces the local.
	/// </summary>
	public void GetLevelData()
	{
		StartCoroutine(this.PostAndGetRequest(Utilities.TorsaNiaDatabaseLink + "Get_Level_Data.php",
			Utilities.Body("username", Utilities.username, "idtoken", Utilities.userIdToken),
			error => print("Error fetching the account's data: " + error),
			success =>
			{
				_localDataCloudDataManager.OverrideLocalDataWithCloudData(success);
				lastTimestamp = long.Parse(SimpleJSON.JSONNode.Parse(success)["timestamp"].Value);
			}));
	}

	public Image accountBtnImg;

	public Sprite defaultAccountImgSprite;

	public GameObject signInOrCreateAccountWindow;

	public GameObject myAccountWindow;

	public GameObject noInternetErrorWindow;

	public GameObject autoSignInWindow;

	public Sprite[] profilePictureSprites;

	private LocalDataCloudDataManager _localDataCloudDataManager;
}

public class UserFeedbackRating : MonoBehaviour
{
	/// <summary>
	/// Each level (scene) keeps its own rating.
	/// </summary>
	private void Start()
	{
		playerPrefsKey = feedbackSaveName + SceneManager.GetActiveScene().name;
		audioSource = GetComponent<AudioSource>();
	}

	/// <summary>
	/// Takes the feedback type as a string, so button bindings must pass the value that callers
	/// agree on.
	/// </summary>
	public void ProvideFeedback(string feedbackType)
	{
		PlayerPrefs.SetString(playerPrefsKey, feedbackType);
		feedbackRatingPanel.SetActive(false);
		ratedMessagePanel.SetActive(true);
		audioSource.clip = feedbackConfirmationSound;
		audioSource.Play();
	}

	/// <summary>
	/// A level already rated shows the rated message instead of the rating panel.
	/// </summary>
	public void Show()
	{
		bool rated = PlayerPrefs.HasKey(playerPrefsKey);
		rateLevelDifficultyPanelBackground.SetActive(true);
		feedbackRatingPanel.SetActive(!rated);
		ratedMessagePanel.SetActive(rated);
	}

	public void Hide()
	{
		rateLevelDifficultyPanelBackground.SetActive(false);
	}

	/// <summary>
	/// Private, unlike feedbackSaveName, so only this class sets the PlayerPrefs key it uses.
	/// </summary>
	private string playerPrefsKey;

	public string feedbackSaveName;

	public GameObject rateLevelDifficultyPanelBackground;

	public GameObject feedbackBtn;

	public GameObject feedbackRatingPanel;

	public GameObject ratedMessagePanel;

	public AudioClip feedbackConfirmationSound;

	public AudioClip feedbackBtnClickSound;

	private AudioSource audioSource;
}

public class WeaponManager : MonoBehaviour
{
	/// <summary>
	/// Public view over the private count of rounds left in the magazine.
	/// </summary>
	public int AmmoLeft
	{
		get
		{
			return ammoLeft;
		}
		set
		{
			ammoLeft = value;
		}
	}

	/// <summary>
	/// Points earned by killing enemies in survival, spent on weapons.
	/// </summary>
	public int SurvivalPoints
	{
		get
		{
			return survivalPoints;
		}
		set
		{
			survivalPoints = value;
		}
	}

	private void Awake()
	{
		mainCamera = Camera.main;
		hitCheckerMask = LayerMask.GetMask("Enemy");
		vehicleHitEffectColor = new Color(1f, 0.8f, 0.3f);
		reloadingTxtTranslation = PlayerPrefs.GetInt("Language") == 1 ? "Перезарядка..." : "Reloading...";
		weaponInUse = true;
		EquipWeapon();
	}

	/// <summary>
	/// Takes up the selected weapon: its magazine, sprite and sounds; its reload lasts as long as
	/// its reload sound.
	/// </summary>
	private void EquipWeapon()
	{
		StopAllCoroutines();
		isReloading = false;
		reloadIndicatorTxt.text = currentWeaponBtnReloadTxt.text = "";
		ammo = survivalWeaponSelected.ammoCapacity;
		ammoLeft = survivalWeaponSelected.ammoLeft;
		currentWeaponImg.sprite = survivalWeaponSelected.weaponSprite;
		firingAudioSource.clip = survivalWeaponSelected.fireSound;
		reloadingAudioSource.clip = survivalWeaponSelected.reloadSound;
		reloadLength = survivalWeaponSelected.reloadSound.length;
	}

	/// <summary>
	/// While the player holds a touch (a one-shot weapon: at each new touch) outside the interface,
	/// the weapon fires there at its fire rate (shots per second); an empty magazine, or the reload
	/// button, reloads it instead.
	/// </summary>
	private void Update()
	{
		survivalPointsTxt.text = survivalPoints.ToString();
		currentAmmoTxt.text = ammoLeft + " / " + ammo;
		if (isReloading || !weaponInUse || GameManager.IsLost || GameManager.gameIsPaused)
		{
			return;
		}
		bool touched = Input.touchCount > 0;
		bool firing = survivalWeaponSelected.isOneShotWeapon
			? (touched ? Input.GetTouch(0).phase == TouchPhase.Began : Input.GetMouseButtonDown(0))
			: (touched ? Input.GetTouch(0).phase != TouchPhase.Ended : Input.GetMouseButton(0));
		if ((reloadBtnClicked && ammoLeft < ammo) || ammoLeft <= 0)
		{
			StartCoroutine(Reload(ammo));
		}
		else if (firing && Time.time >= nextFire && !IsPointerOverUIObject())
		{
			nextFire = Time.time + 1f / survivalWeaponSelected.fireRate;
			ammoLeft--;
			firingAudioSource.Play();
			Vector2 point = mainCamera.ScreenToWorldPoint(touched ? (Vector3)Input.GetTouch(0).position : Input.mousePosition);
			hitEffect.transform.position = point;
			RaycastHit2D hit = Physics2D.Raycast(point, Vector2.zero, 0f, hitCheckerMask);
			Health health = hit.collider != null ? hit.collider.GetComponent<Health>() : null;
			if (health != null && !health.IsDead)
			{
				health.TakeDamage(survivalWeaponSelected.damage);
				// Vehicles (unit types 4 and up) throw sparks, soldiers blood.
				PlayHitEffect(health.attackMenuSoldierValue >= 4 ? vehicleHitEffectColor : Color.red);
			}
		}
		reloadBtnClicked = false;
	}

	/// <summary>
	/// Loads type rounds after the reload time, showing "reloading" meanwhile.
	/// </summary>
	private System.Collections.IEnumerator Reload(int type)
	{
		isReloading = true;
		reloadingAudioSource.Play();
		reloadIndicatorTxt.text = currentWeaponBtnReloadTxt.text = reloadingTxtTranslation;
		yield return new WaitForSeconds(reloadLength);
		ammoLeft = type;
		reloadIndicatorTxt.text = currentWeaponBtnReloadTxt.text = "";
		isReloading = false;
	}

	private void PlayHitEffect(Color color)
	{
		ParticleSystem.MainModule main = hitEffect.main;
		main.startColor = color;
		hitEffect.Play();
	}

	public void SniperModeHideShow()
	{
		sniperScopeImg.gameObject.SetActive(!sniperScopeImg.gameObject.activeSelf);
	}

	public void ReloadBtnClicked()
	{
		reloadBtnClicked = true;
	}

	/// <summary>
	/// Opens or closes a menu; the weapon holds fire while it is open.
	/// </summary>
	public void WeaponMenuHideShow(GameObject gameObjectToShowHide)
	{
		gameObjectToShowHide.SetActive(!gameObjectToShowHide.activeSelf);
		weaponInUse = !gameObjectToShowHide.activeSelf;
	}

	/// <summary>
	/// The weapon put away keeps the rounds left in its magazine.
	/// </summary>
	public void ChangeWeapon(SurvivalWeaponInfo weapon)
	{
		survivalWeaponSelected.ammoLeft = ammoLeft;
		survivalWeaponSelected = weapon;
		EquipWeapon();
	}

	private bool IsPointerOverUIObject()
	{
		// Asks the event system whether any interface element lies under the touch or mouse.
		PointerEventData eventData = new PointerEventData(EventSystem.current);
		eventData.position = Input.touchCount > 0 ? Input.GetTouch(0).position : (Vector2)Input.mousePosition;
		System.Collections.Generic.List<RaycastResult> results = new System.Collections.Generic.List<RaycastResult>();
		EventSystem.current.RaycastAll(eventData, results);
		return results.Count > 0;
	}

	private Camera mainCamera;

	public AudioSource firingAudioSource;

	public AudioSource reloadingAudioSource;

	private LayerMask hitCheckerMask;

	private bool isReloading;

	public ParticleSystem hitEffect;

	private Color vehicleHitEffectColor;

	private int ammo;

	private int ammoLeft;

	private float nextFire;

	private float timeLeft;

	public TextMeshProUGUI reloadIndicatorTxt;

	public TextMeshProUGUI currentAmmoTxt;

	public Image sniperScopeImg;

	public Image currentWeaponImg;

	public SurvivalWeaponInfo[] survivalWeapons;

	public SurvivalWeaponInfo survivalWeaponSelected;

	private int survivalPoints;

	public AudioClip buySound;

	public AudioClip equipSound;

	private float reloadLength;

	/// <summary>
	/// Hidden in the Inspector but still public, so other scripts can set it at runtime.
	/// </summary>
	[HideInInspector]
	public bool weaponInUse;

	public TextMeshProUGUI survivalPointsTxt;

	public Button weaponMenuBtn;

	private Color tempColor;

	public TextMeshProUGUI currentWeaponBtnReloadTxt;

	private string reloadingTxtTranslation;

	public bool reloadBtnClicked;
}
