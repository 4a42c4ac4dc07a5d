/*
 * Shows the signed-in account's name and picture in the online-levels header, and opens that
 * account's page on a click.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class OnlineLevelsHeaderSignedInAccountUI : MonoBehaviour
{
	public Image signedInAccountBtnImg;
	public TextMeshProUGUI signedInAccountUserNameTxt;
	public OnlineLevelsManagerUI onlineLevelsManagerUI;
	
    private void Start()
	{
		// With no current user, the text and image keep whatever the scene gave them.
		if (User.CurrentUser != null)
		{
			signedInAccountUserNameTxt.text = User.CurrentUser.Name;
			signedInAccountBtnImg.sprite = UserAccountManager.instance.accountBtnImg.sprite;
		}
	}
	
	/// <summary>
	/// Fetches the signed-in user's profile, then opens their own page.
	/// </summary>
	public void SignedInAccountBtnClicked()
	{
		// The profile is asked for by username and token, not by ID. The reply goes straight to
		// OpenUserPage, so onlineLevelsManagerUI must be assigned before a click.
		StartCoroutine(this.PostAndGetRequest(Utilities.TorsaNiaDatabaseLink + "Get_User_Profile.php", Utilities.Body("username", Utilities.username, "idtoken", Utilities.userIdToken),
			error => print("Error fetching the account's profile: " + error), onlineLevelsManagerUI.OpenUserPage));
	}
}
