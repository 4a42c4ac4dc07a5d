using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Pause panel for an online level. It shows the level's stats and lets a signed-in user toggle
/// like and favourite, keeping a local PlayerPrefs list and the server in step.
/// </summary>
public class PauseMenuOnlineCreativeUI : MonoBehaviour
{	
	// UI components
	public GameObject panelReportLevel;
	public GameObject buttonClosePanel;
	public TextMeshProUGUI youWonLostText;
	public GameObject resumeBtn;
	public Image playerCountryImg;
	public Image enemyCountryImg;
	public Image favoriteBtnImg;
	public Image likeBtnImg;
	public Sprite notLikedSprite;
	public Sprite likedSprite;
	public Sprite notFavoriteSprite;
	public Sprite favoritedSprite;
	public TextMeshProUGUI addToFavriteBtnText;
	public TextMeshProUGUI addToLikedLevelsBtnText;
	public TextMeshProUGUI levelNameTxt;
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

	// Assets
	public Sprite[] countryFlags;
	public Sprite[] userProfileImgs;

	// Level data
	public static int levelID;
	public static int levelCreatorUserID;
	public static string levelCreatorUsername;
	public static string levelName;
	public static Sprite levelCreatorImageSprite;
	public static int levelLikes;
	public static int levelViews;
	public static string levelCreateDate;

	// Miscellaneous
	private int levelPlayerCountry;
	private int levelEnemyCountry;
	private int levelStartMoney;
	private int levelDifficulty;
	private int levelMapType;
	private int levelLength;
	private int levelWeather;

	/// <summary>
	/// The like and favourite flags are static. LoadLevelData recomputes the like and favourite
	/// flags from PlayerPrefs on every enable, so stale values from another level are overwritten.
	/// </summary>
	public static bool userHasLikedLevel;
	public static bool userHasFavoritedLevel;
	public static bool userHasReportedLevel;

	private void OnEnable()
	{
		// Load all the level information
		LoadLevelData();
	}

	/// <summary>
	/// Entries in both lists are stored as "OnlineLevelID_" + levelID; for example, level 42 is
	/// "OnlineLevelID_42". Reads, adds and removes must all build the key with that same prefix.
	/// </summary>
	private void LoadLevelData()
	{
		// CHeck if the user has liked this level
		if(!PlayerPrefs.HasKey("LikedLevelID")) 
		{
			userHasLikedLevel = false;
			likeBtnImg.sprite = notLikedSprite;
			addToLikedLevelsBtnText.text = "LIKE LEVEL";
		}
		else 
		{
			// If we at least have one liked level, let's load our key array
			string[] likedKeyArr = PlayerPrefsArray.GetStringArray("LikedLevelID");
			// Check if our level ID is already in the key array
			if(System.Array.IndexOf(likedKeyArr, "OnlineLevelID_" + levelID) > -1) 
			{
				userHasLikedLevel = true;
				likeBtnImg.sprite = likedSprite;
				addToLikedLevelsBtnText.text = "LIKED";
			}
			else 
			{
				userHasLikedLevel = false;
				likeBtnImg.sprite = notLikedSprite;
				addToLikedLevelsBtnText.text = "LIKE LEVEL";
			} 
		}
		// Check if the user has favorited a level
		if(!PlayerPrefs.HasKey("FavoritedLevelID")) 
		{
			userHasFavoritedLevel = false;
			favoriteBtnImg.sprite = notFavoriteSprite;
			addToFavriteBtnText.text = "ADD TO FAVORITES";
		}
		else
		{
			// If we at least have one favorited level, load our array
			string[] favoritedKeyArr = PlayerPrefsArray.GetStringArray("FavoritedLevelID");
			// Check if our level ID is already in the key array
			if(System.Array.IndexOf(favoritedKeyArr, "OnlineLevelID_" + levelID) > -1) 
			{
				userHasFavoritedLevel = true;
				favoriteBtnImg.sprite = favoritedSprite;
				addToFavriteBtnText.text = "FAVORITED";
			}
			else 
			{
				userHasFavoritedLevel = false;
				favoriteBtnImg.sprite = notFavoriteSprite;
				addToFavriteBtnText.text = "ADD TO FAVORITES";
			} 
		}
		// finally, load the rest of the data
		levelNameTxt.text = levelName;
		levelCreatorUsernameTxt.text = levelCreatorUsername;
		levelTotalLikesTxt.text = "Level Likes: " + levelLikes;
		levelTotalViewsTxt.text = "Level Views: " + levelViews;
		levelCreatorProfileImg.sprite = levelCreatorImageSprite;

		// levelID is used as the row index into the downloaded list. Columns 6 and 7 hold the
		// player and enemy country as indexes into countryFlags. int.Parse throws on a
		// non-integer, and the flag lookup throws if the index is outside the array.
		levelPlayerCountry = int.Parse(DownloadedTools.downloadedLevelListDataArr[levelID][6]);
		levelEnemyCountry = int.Parse(DownloadedTools.downloadedLevelListDataArr[levelID][7]);

		playerCountryImg.sprite = countryFlags[levelPlayerCountry];
		enemyCountryImg.sprite = countryFlags[levelEnemyCountry];
	}	
	
	/// <summary>
	/// The button, flag and local list change at once, before any server reply. The like count only
	/// changes in the success callback.
	/// </summary>
	public void LikeLevelBtnClicked()
	{
		if(Utilities.userSignedIn)
		{
			// Check if the user has liked this level
			if(userHasLikedLevel == false)
			{
				// Append the levelID to our playerPrefs liked list
				PlayerPrefsArray.Add<string>("LikedLevelID", "OnlineLevelID_" + levelID);
				userHasLikedLevel = true;
				// Update the "Liked" UI elements
				likeBtnImg.sprite = likedSprite;
				// The request below sends LikeValue "1" to register the like. The unlike branch
				// sends "nothing" under the same key to remove it.
				addToLikedLevelsBtnText.text = "LIKED";
				// Register the like with the database
				StartCoroutine(this.PostAndGetRequest(Utilities.TorsaNiaDatabaseLink + "Edit_Profile.php", 
					"{\"username\":\"" + Utilities.username + 
					"\",\"idtoken\":\"" + Utilities.userIdToken + 
					"\",\"UserLikes\":{\"LikedLevelID\":\"" + levelID + 
					"\",\"LikeValue\":\"" + "1\"},\"API-SECURITY\":\"" + Utilities.databaseAPIKey + 
					"\"}",
				(checkError) => print("Checking if database has level id:" + checkError),
				(checkSuccess) => OnLevelLiked(checkSuccess)));
			}
			else 
			{
				// The unlike request goes out only if the key is in the local list. Otherwise only
				// the flag and button change, and the count stays as it is.
				userHasLikedLevel = false;
				// Update the "unLiked" UI elements
				likeBtnImg.sprite = notLikedSprite;
				addToLikedLevelsBtnText.text = "LIKE LEVEL";
				// Access the liked array
				string[] likedKeyArr = PlayerPrefsArray.GetStringArray("LikedLevelID");
				// Check if our level ID is already in the key array
				if(System.Array.IndexOf(likedKeyArr, "OnlineLevelID_" + levelID) > -1)
				{
					// Remove this level from the playerpref array
					PlayerPrefsArray.Remove("LikedLevelID", "OnlineLevelID_" + levelID);
					// remove/unregister this from the database
					StartCoroutine(this.PostAndGetRequest(Utilities.TorsaNiaDatabaseLink + "Edit_Profile.php", 
					"{\"username\":\"" + Utilities.username +
					"\",\"idtoken\":\"" + Utilities.userIdToken + 
					"\",\"UserLikes\":{\"LikedLevelID\":\"" + levelID + 
					"\",\"LikeValue\":\"" + "nothing\"},\"API-SECURITY\":\"" + Utilities.databaseAPIKey + 
					"\"}",
				(checkError) => print("Checking if database has level id:" + checkError),
				(checkSuccess) => OnLevelUnliked(checkSuccess)));
				}
			}
		}
		else 
		{
			// Find returns null if "----TheFunctionStorer----" is not in the scene, and these
			// calls then throw.
			GameObject.Find("----TheFunctionStorer----").GetComponent<NotSignedInPopup>().notSignedInPopup.SetActive(true);
			GameObject.Find("----TheFunctionStorer----").GetComponent<NotSignedInPopup>().OnClick_OpenMenu();
		}
	}

	/// <summary>
	/// Same flow as liking, keyed on FavoritedLevelID, and the body still nests it under
	/// "UserLikes". The favourite callbacks only log, so no count changes.
	/// </summary>
	public void AddToFavoriteBtnClicked()
	{
		if(Utilities.userSignedIn)
		{
			// Check if the user has already favorited this level
			if(userHasFavoritedLevel == false)
			{
				// Append the levelID to our playerPrefs favorited list
				PlayerPrefsArray.Add<string>("FavoritedLevelID", "OnlineLevelID_" + levelID);
				userHasFavoritedLevel = true;
				// Update the "Favorited" UI elements
				favoriteBtnImg.sprite = favoritedSprite;
				addToFavriteBtnText.text = "FAVORITED";
				// Register the favorite with the database
				StartCoroutine(this.PostAndGetRequest(Utilities.TorsaNiaDatabaseLink + "Edit_Profile.php", 
					"{\"username\":\"" + Utilities.username + 
					"\",\"idtoken\":\"" + Utilities.userIdToken + 
					"\",\"UserLikes\":{\"FavoritedLevelID\":\"" + levelID + 
					"\",\"LikeValue\":\"" + "1\"},\"API-SECURITY\":\"" + Utilities.databaseAPIKey +
					"\"}",
				(checkError) => print("Checking if database has level id:" + checkError),
				(checkSuccess) => OnLevelFavorited(checkSuccess)));
			}
			else
			{
				userHasFavoritedLevel = false;
				// Update the "unFavorited" UI elements
				favoriteBtnImg.sprite = notFavoriteSprite;
				addToFavriteBtnText.text = "ADD TO FAVORITES";
				// Access the favorited array
				string[] favoritedKeyArr = PlayerPrefsArray.GetStringArray("FavoritedLevelID");
				// Check if our level ID is already in the key array
				if(System.Array.IndexOf(favoritedKeyArr, "OnlineLevelID_" + levelID) > -1)
				{
					// Remove this level from the playerpref array
					PlayerPrefsArray.Remove("FavoritedLevelID", "OnlineLevelID_" + levelID);
					// remove/unregister this from the database
					StartCoroutine(this.PostAndGetRequest(Utilities.TorsaNiaDatabaseLink + "Edit_Profile.php", 
					"{\"username\":\"" + Utilities.username + 
					"\",\"idtoken\":\"" + Utilities.userIdToken + 
					"\",\"UserLikes\":{\"FavoritedLevelID\":\"" + levelID + 
					"\",\"LikeValue\":\"" + "nothing\"},\"API-SECURITY\":\"" + Utilities.databaseAPIKey +
					"\"}",
					(checkError) => print("Checking if database has level id:" + checkError),
					(checkSuccess) => OnLevelUnfavorited(checkSuccess)));
				}
			}
		}
		else 
		{
			GameObject.Find("----TheFunctionStorer----").GetComponent<NotSignedInPopup>().notSignedInPopup.SetActive(true);
			GameObject.Find("----TheFunctionStorer----").GetComponent<NotSignedInPopup>().OnClick_OpenMenu();
		}
	}	

	// All these other methods are called after a response from the profile update
	private void OnLevelLiked(string success)
	{
		// Need to increment this locally so we're counting the total correctly if the user doesn't refresh the online level list
		levelLikes++;
		// This runs only on success. A failed request leaves the button and local list changed but
		// the count untouched.
		levelTotalLikesTxt.text = "Level Likes: " + levelLikes;
	}

	private void OnLevelUnliked(string success)
	{
		// Decrement locally so the total stays correct without refreshing the online level list
		levelLikes--;
		// This runs only on success, mirroring OnLevelLiked, so the count is not decremented for a
		// failed request.
		levelTotalLikesTxt.text = "Level Likes: " + levelLikes;
	}

	private void OnLevelFavorited(string success)
	{
		print("Level added to favorites: " + success);
	}

	private void OnLevelUnfavorited(string success)
	{
		print("Level removed from favorites: " + success);
	}
}
