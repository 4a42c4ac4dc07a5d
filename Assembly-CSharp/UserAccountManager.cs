using System;
using UnityEngine;
using UnityEngine.UI;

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
