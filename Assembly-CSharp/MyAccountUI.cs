/*
 * Fills the account screen from the first logged-in entry in User.LoadedUsers each time the screen
 * is enabled, and hides the synced label. The sync button asks LocalDataCloudDataManager to sync.
 * On success it refills the fields by calling OnEnable directly and then shows the label, so that
 * order matters. Sign out logs the user out through UserAccountManager and closes the account
 * screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MyAccountUI : MonoBehaviour
{
	private void Awake()
	{
		this.userAccountManager = UserAccountManager.instance;
		this._localDataCloudDataManager = UnityEngine.Object.FindObjectOfType<LocalDataCloudDataManager>();
	}

	private void Start()
	{
	}

	private void OnEnable()
	{
		// Only the first logged-in user is shown; with none, the texts and picture keep whatever
		// values they had before.
		using (List<User>.Enumerator enumerator = (from x in User.LoadedUsers
		where x.IsLoggedIn
		select x).ToList<User>().GetEnumerator())
		{
			if (enumerator.MoveNext())
			{
				User user = enumerator.Current;
				this.usernameTxt.text = user.Name;
				this.emailTxt.text = user.Email;
				this.userCreateDateTxt.text = user.CreationDate;
				// Any exception while building the sprite is caught and logged, and the previous
				// picture stays in place.
				try
				{
					if (user.ProfImg != null)
					{
						// The sprite covers the whole texture with a centred pivot at 100 pixels
						// per unit.
						Sprite sprite = Sprite.Create(user.ProfImg, new Rect(0f, 0f, user.ProfImg.width, user.ProfImg.height), new Vector2(0.5f, 0.5f), 100f);
						if (sprite != null)
						{
							this.userProfilePictureImg.sprite = sprite;
						}
					}
				}
				catch
				{
					UnityEngine.Debug.Log("NOT SPRITE");
				}
			}
		}
		this.syncedStatusTxt.gameObject.SetActive(false);
	}

	public void SignOutBtnClicked()
	{
		this.userAccountManager.LogOutUser();
		NavigationManager.CloseAccount();
	}

	public void SyncDataBtnClicked()
	{
		// With no current user the button does nothing; the failure callback goes first and the
		// success callback second.
		if (User.CurrentUser != null)
		{
			this._localDataCloudDataManager.SyncLocalDataWithCloud(new Action<string>(this.OnSyncDataFailed), new Action<string>(this.OnSyncDataSucceeded));
		}
	}

	private void OnSyncDataFailed(string error)
	{
		UnityEngine.Debug.Log(error);
	}

	private void OnSyncDataSucceeded(string success)
	{
		// OnEnable hides the synced label, so the label has to be shown after this call or it
		// would stay hidden.
		this.OnEnable();
		this.syncedStatusTxt.gameObject.SetActive(true);
	}

	public Image userProfilePictureImg;

	public TextMeshProUGUI usernameTxt;

	public TextMeshProUGUI emailTxt;

	public TextMeshProUGUI userCreateDateTxt;

	public TextMeshProUGUI textUserOnlineLevelsCreated;

	public TextMeshProUGUI textUserOnlineLevelsTotalLikesRecieved;

	public TextMeshProUGUI textUserOnlineLevelsTotalPlaysRecieved;

	public TextMeshProUGUI syncedStatusTxt;

	private UserAccountManager userAccountManager;

	private LocalDataCloudDataManager _localDataCloudDataManager;
}
