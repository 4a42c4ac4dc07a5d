/*
 * Holds one online level's listing in the browser. SetDetails stores the level's data and fills
 * the listing's texts and images, and the three buttons then act on those stored fields. The
 * favourite button flips the flag, updates the PlayerPrefsArray list and the icon, and posts the
 * change to the server. The user button fetches the creator's profile and hands it to
 * OnlineLevelsManagerUI.OpenUserPage. The level button copies the level's fields onto the popup
 * panel and shows it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class OnlineLevelListingUI : MonoBehaviour
{
    /// <summary>
    /// Keys the local favourites entry and the server's favourite record, and is copied to the
    /// popup.
    /// </summary>
    private int levelID;
    private int levelCreatorUserID;
    private string levelCreatorUsername;
    private DateTime levelCreateDate;
    private string levelName;
    private string levelDescription;
    private int levelLikes;
    private int levelViews;
    /// <summary>
    /// An index, not a picture; it selects one of the manager's terrain sprites, so it
    /// must stay within that array.
    /// </summary>
    private int levelImage;
    private bool isLevelUserFavorite;
    /// <summary>
    /// Raw level data as received; it is passed on to the popup unchanged.
    /// </summary>
    private string loadedLevelData;
    /// <summary>
    /// Set only through SetDetails here and handed to the popup as its reported flag.
    /// </summary>
    public bool hasUserReportedLevel;
    public TextMeshProUGUI levelNameTxt;
    public TextMeshProUGUI levelCreateDateTxt;
    public TextMeshProUGUI levelLikesTxt;
    public TextMeshProUGUI levelViewsTxt;
	public TextMeshProUGUI levelCreatorUsernameTxt;
    public Image favoriteIconImg;
    public Sprite favoriteDefault;
    public Sprite favoriteSelected;
    public Image levelImg;
	public Image levelCreatorProfilePictureImg;

    public string LoadedLevelData { get { return loadedLevelData; } set { loadedLevelData = value; } }
	public int LevelID { get { return levelID; } set { levelID = value; } }
	public int LevelCreatorUserID { get { return levelCreatorUserID; } set { levelCreatorUserID = value; } }
	public string LevelCreatorUsername { get { return levelCreatorUsername; } set { levelCreatorUsername = value; } }
	public DateTime LevelCreateDate { get { return levelCreateDate; } set { levelCreateDate = value; } }
	public string LevelName { get { return levelName; } set { levelName = value; } }
	public string LevelDescription { get { return levelDescription; } set { levelDescription = value; } }
	public int LevelLikes { get { return levelLikes; } set { levelLikes = value; } }
	public int LevelViews { get { return levelViews; } set { levelViews = value; } }
	public int LevelImage { get { return levelImage; } set { levelImage = value; } }
	public bool IsLevelUserFavorite { get { return isLevelUserFavorite; } set { isLevelUserFavorite = value; } }

    /// <summary>
    /// Must run before any button is used, since every handler reads the fields stored here. The
    /// two sprites come in ready-made; levelImage is stored but not used to pick the picture here.
    /// </summary>
    public void SetDetails(int _levelID, int _levelCreatorUserID, string _levelCreatorUsername, string _levelName,
    DateTime _levelCreateDate, int _levelLikes, int _levelViews, int _levelImage, bool _isLevelUserFavorite, 
    string _loadedLevelData, Sprite _levelImageSprite, Sprite _levelCreatorProfilePictureSprite, string _levelDescription,
    bool _hasUserReportedLevel)
	{
		levelID = _levelID;
		levelCreatorUserID = _levelCreatorUserID;
		levelCreatorUsername = _levelCreatorUsername;
		levelName = _levelName;
		levelCreateDate = _levelCreateDate;
		levelLikes = _levelLikes;
		levelViews = _levelViews;
		levelImage = _levelImage;
		isLevelUserFavorite = _isLevelUserFavorite;
		loadedLevelData = _loadedLevelData;
		levelDescription = _levelDescription;
		hasUserReportedLevel = _hasUserReportedLevel;
		levelNameTxt.text = levelName;
		// Gives a four-digit year, then two-digit month and day, joined by hyphens.
		levelCreateDateTxt.text = levelCreateDate.ToString("yyyy-MM-dd");
		levelLikesTxt.text = levelLikes.ToString();
		levelViewsTxt.text = levelViews.ToString();
		levelCreatorUsernameTxt.text = levelCreatorUsername;
		// The same choice as the favourite button makes, so both show the icon for the current
		// flag.
		favoriteIconImg.sprite = isLevelUserFavorite ? favoriteSelected : favoriteDefault;
		levelImg.sprite = _levelImageSprite;
		levelCreatorProfilePictureImg.sprite = _levelCreatorProfilePictureSprite;
	}

	/// <summary>
	/// Toggles the level in the user's favourites: the icon and the local list at once, the server
	/// by a request.
	/// </summary>
	public void AddRemoveLevelToUserFavoritesBtnClicked()
	{
		// Flipped first, so the list, the icon and the request below all use the new state.
		isLevelUserFavorite = !isLevelUserFavorite;
		if (isLevelUserFavorite)
		{
			// The entry is the prefix plus the ID, so ID 42 gives "OnlineLevelID_42"; Remove must
			// build the same text to find it.
			PlayerPrefsArray.Add("FavoritedLevelID", "OnlineLevelID_" + levelID);
		}
		else
		{
			PlayerPrefsArray.Remove("FavoritedLevelID", "OnlineLevelID_" + levelID);
		}
		favoriteIconImg.sprite = isLevelUserFavorite ? favoriteSelected : favoriteDefault;
		// The JSON is built by concatenation. LikeValue is "1" when adding and "nothing" when
		// removing. A failed request is only printed, and the local list and icon keep the new
		// state.
		StartCoroutine(this.PostAndGetRequest(Utilities.TorsaNiaDatabaseLink + "Edit_Profile.php",
			"{\"username\":\"" + Utilities.username + "\",\"idtoken\":\"" + Utilities.userIdToken +
			"\",\"UserLikes\":{\"FavoritedLevelID\":\"" + levelID + "\",\"LikeValue\":\"" + (isLevelUserFavorite ? "1" : "nothing") +
			"\"},\"API-SECURITY\":\"" + Utilities.databaseAPIKey + "\"}",
			error => print("Error changing favorites: " + error),
			success => print("Favorites changed: " + success)));
	}
	
	/// <summary>
	/// Fetches the creator's profile, then opens their page.
	/// </summary>
	public void UserBtnClicked()
	{
		// The body carries only the creator's ID, and the reply goes to OnRequestSuccess.
		StartCoroutine(this.PostAndGetRequest(Utilities.TorsaNiaDatabaseLink + "Get_User_Profile.php", Utilities.Body("userID", levelCreatorUserID.ToString()),
			error => print("Error fetching the creator's profile: " + error), OnRequestSuccess));
	}
	
	/// <summary>
	/// Opens the level popup over the browser for this level.
	/// </summary>
	public void LevelBtnClicked()
	{
		// The manager is looked up at each click, because the listing holds no reference to it.
		OnlineLevelsManagerUI manager = FindObjectOfType<OnlineLevelsManagerUI>();
		LevelPopupUI levelPopup = manager.onlineLevelsPopupPanel.GetComponent<LevelPopupUI>();
		levelPopup.levelID = levelID;
		levelPopup.levelCreatorUserID = levelCreatorUserID;
		levelPopup.isUserFavorite = isLevelUserFavorite;
		levelPopup.isReported = hasUserReportedLevel;
		levelPopup.LoadedLevelData = loadedLevelData;
		// The popup's fields are set before the background and panel are shown.
		manager.onlineLevelsPopupBackground.SetActive(true);
		manager.onlineLevelsPopupPanel.SetActive(true);
	}
	
	private void OnRequestSuccess(string success)
	{
		FindObjectOfType<OnlineLevelsManagerUI>().OpenUserPage(success);
	}
}
