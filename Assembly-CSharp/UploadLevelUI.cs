/*
 * Takes a user level through upload in three popups: the name, then the description, then a
 * summary with the editor's settings. Both texts are trimmed and profanity-masked before they are
 * shown or sent. An upload needs a sign-in and a wait of MinutesBetweenUploads since the last
 * success. It first checks that the server answers, then posts the name, the description, a
 * comma-joined settings string and the saved level data. The upload button stays disabled from the
 * click until one of the three outcomes enables it again.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UploadLevelUI : MonoBehaviour
{
	/// <summary>
	/// How long after an upload another one waits.
	/// </summary>
	public const int MinutesBetweenUploads = 5;

	/// <summary>
	/// Refreshes both remaining-character counts together; OnEnable calls it so that an opened
	/// window shows current counts.
	/// </summary>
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
		// Trimming first means that a name made only of spaces counts as empty.
		if (levelNameInputField.text.Trim() == "")
		{
			levelNameInputFieldErrorTxt.text = "Please enter a level name";
			return;
		}
		levelNameInputFieldErrorTxt.text = "";
		// The field itself receives the trimmed, masked name, so the summary and the upload use
		// that text rather than what was typed.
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
		// The description gets the same trimming and masking, but an empty description is let
		// through.
		levelDescriptionInputField.text = _profanityFilter.FilterWords(levelDescriptionInputField.text.Trim());
		finalLevelNameTxt.text = levelNameInputField.text;
		finalLevelDescriptionTxt.text = levelDescriptionInputField.text;
		textLevelMoney.text = CustomLevelManager.levelStartMoney.ToString();
		textLevelMaptype.text = CustomLevelManager.levelMapType.ToString();
		textLevelLength.text = CustomLevelManager.levelLength.ToString();
		textLevelWeather.text = CustomLevelManager.levelWeather.ToString();
		textLevelDifficulty.text = CustomLevelManager.levelDifficulty.ToString();
		// Country numbers index countryFlags directly, so each one must be below the array's
		// length.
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
		// levelUploadedTime starts at DateTime.MinValue, so the first upload from this instance is
		// never held back. After a success, clicks within the next five minutes open the wait
		// notice instead.
		if (DateTime.Now < levelUploadedTime.AddMinutes(MinutesBetweenUploads))
		{
			WaitBeforeNextUpload.SetActive(true);
			return;
		}
		// The button is disabled before the requests so a second click cannot start a parallel
		// upload; each of the three callbacks enables it again.
		uploadLevelBtn.interactable = false;
		// The server receives the values in this order: player country, enemy country, start
		// money, difficulty, each include flag, map type, length, weather. For example, countries
		// 1 and 2, money 500, difficulty 0, flags 1 and 0, map 3, length 2 and weather 1 give
		// 1,2,500,0,1,0,3,2,1.
		string settings = string.Join(",", new[] { CustomLevelManager.levelPlayerCountry, CustomLevelManager.levelEnemyCountry, CustomLevelManager.levelStartMoney, CustomLevelManager.levelDifficulty }
			.Concat(CustomLevelManager.unitsAndFireSupportInclude).Concat(new[] { CustomLevelManager.levelMapType, CustomLevelManager.levelLength, CustomLevelManager.levelWeather }));
		// The content of the status reply is ignored: any success starts the upload, and any
		// failure shows the no-internet popup.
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
	/// Counts down from the field's limit; for example, a limit of 30 with 12 characters typed
	/// gives 18.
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
		// A new filter is made on every opening, before any button can use it.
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
		// The time is stamped only on success, so a failed attempt does not start the wait.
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
	/// This is a plain instance field, so only this component keeps the wait, and a new instance
	/// has none.
	/// </summary>
	private DateTime levelUploadedTime;
}
