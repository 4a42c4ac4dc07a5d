using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class ChangePasswordUI : MonoBehaviour
{
    public GameObject errorWindow;
    public TMP_InputField currentPasswordInputField;
    public TMP_InputField newPasswordInputField;
    public TextMeshProUGUI errorMsgCurrentPasswordTxt;
    public TextMeshProUGUI errorMsgNewPasswordTxt;
    private UserAccountManager userAccountManager;


    void Awake()
    {
        // Left null when no account manager instance exists yet.
        if (UserAccountManager.instance != null) { userAccountManager = UserAccountManager.instance; }
    }

    public void ChangePasswordBtnClicked()
    {
        // Both fields must hold at least one character before a change is attempted.
        if (currentPasswordInputField.text.Length > 0 && newPasswordInputField.text.Length > 0)
        {
            
        } else
        {
            
        }
    } 

    void OnChangePasswordError(string error)
    {
        
        
    }

    void OnChangePasswordSuccess(string success)
    {
                
    }

}
