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
	}
	
	public void SignedInAccountBtnClicked()
	{
	}
}
