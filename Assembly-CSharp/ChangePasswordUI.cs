/*
 * Changes the signed-in user's password. With both fields filled, it posts the username, id token
 * and both passwords to Change_Password.php; otherwise it marks the empty fields and opens the
 * error window. A server error lands under the field it names, and success closes the window and
 * empties both fields.
 */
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
        if (UserAccountManager.instance != null) { userAccountManager = UserAccountManager.instance; }
    }

    public void ChangePasswordBtnClicked()
    {
        if (currentPasswordInputField.text.Length > 0 && newPasswordInputField.text.Length > 0)
        {
            // Clears old messages before sending, so only this request's outcome shows.
            errorMsgCurrentPasswordTxt.text = errorMsgNewPasswordTxt.text = "";
            StartCoroutine(this.PostAndGetRequest(Utilities.TorsaNiaDatabaseLink + "Change_Password.php",
                Utilities.Body("username", Utilities.username, "idtoken", Utilities.userIdToken,
                    "currentPassword", currentPasswordInputField.text, "newPassword", newPasswordInputField.text),
                OnChangePasswordError, OnChangePasswordSuccess));
        } else
        {
            // Each empty field gets its message and a filled one is cleared; with the current
            // password filled and the new one empty, only the new-password message shows.
            errorMsgCurrentPasswordTxt.text = currentPasswordInputField.text.Length > 0 ? "" : "Please enter your current password";
            errorMsgNewPasswordTxt.text = newPasswordInputField.text.Length > 0 ? "" : "Please enter a new password";
            errorWindow.SetActive(true);
        }
    } 

    /// <summary>
    /// The server's error goes under the field it names: the new password's, or else the current one's.
    /// </summary>
    void OnChangePasswordError(string error)
    {
        (error.StartsWith("New") ? errorMsgNewPasswordTxt : errorMsgCurrentPasswordTxt).text = error;
        errorWindow.SetActive(true);
    }

    void OnChangePasswordSuccess(string success)
    {
        errorWindow.SetActive(false);
        currentPasswordInputField.text = newPasswordInputField.text = "";
    }

}
