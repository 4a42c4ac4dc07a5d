using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Header element showing the signed-in account's name and button.
/// </summary>
public class OnlineLevelsHeaderSignedInAccountUI : MonoBehaviour
{
	public Image signedInAccountBtnImg;
	public TextMeshProUGUI signedInAccountUserNameTxt;
	public OnlineLevelsManagerUI onlineLevelsManagerUI;
	
    private void Start()
	{
		if (User.CurrentUser != null)
		{
			signedInAccountUserNameTxt.text = User.CurrentUser.Name;
			signedInAccountBtnImg.sprite = UserAccountManager.instance.accountBtnImg.sprite;
		}
	}
	
	public void SignedInAccountBtnClicked()
	{
	}
}
