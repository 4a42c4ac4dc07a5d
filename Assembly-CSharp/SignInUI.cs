/*
 * Runs the sign-in form. It checks the fields locally, posts email and password to the server's
 * sign-in script, and passes the reply to UserAccountManager.SignInUser. A successful sign-in then
 * requests an auto sign-in token, opens the account window, sets hasNewDataUploadJob and fetches
 * level data. Request errors are shown in the error window.
 */
using TMPro;
using UnityEngine;

public class SignInUI : MonoBehaviour
{
    public GameObject errorWindow;
    public GameObject myAccountWindow;
    public TMP_InputField emailInputField;
    public TMP_InputField passwordInputField;
    public TextMeshProUGUI errorMsgTxt;
    public string newestApplicationVersion;
    public GameObject applicationVersionError;

    private UserAccountManager userAccountManager;
    private AutoSignInUI autoSignInUI;
    private LocalDataCloudDataManager _localDataCloudDataManager;

    void Start()
    {
        userAccountManager = UserAccountManager.instance;
        _localDataCloudDataManager = FindObjectOfType<LocalDataCloudDataManager>();
    }

    void OnEnable()
    {
    }
    
 

    /// <summary>
    /// Empty fields and a malformed email are refused here; the server checks the rest.
    /// </summary>
    public void SignInBtnClicked()
    {
        // Only lengths are checked here, so a password made of spaces passes this step.
        if (emailInputField.text.Length == 0 || passwordInputField.text.Length == 0)
        {
            OnSignInError("Please fill in your email and password");
        }
        else if (!PlayClickValidSound.ValidEmail(emailInputField.text))
        {
            OnSignInError("Invalid Email");
        }
        else
        {
            // OnSignInError is the request's error callback, and OnSignInSuccess receives the
            // reply text.
            StartCoroutine(this.PostAndGetRequest(Utilities.TorsaNiaDatabaseLink + "Sign_In.php",
                Utilities.Body("email", emailInputField.text, "password", passwordInputField.text), OnSignInError, OnSignInSuccess));
        }
    }

    /// <summary>
    /// Asks the server for a token that signs this user in on the next start, and stores it.
    /// </summary>
    public void CreateAutoSignInAuthenticationToken()
    {
        StartCoroutine(this.PostAndGetRequest(Utilities.TorsaNiaDatabaseLink + "Create_Auto_Sign_In_Token.php",
            Utilities.Body("username", Utilities.username, "idtoken", Utilities.userIdToken), OnSignInError,
            token =>
            {
                // The token is stored under AutoSignInTokenKey before the error window is hidden;
                // a failed token request goes to OnSignInError instead.
                PlayerPrefs.SetString(UserAccountManager.AutoSignInTokenKey, token);
                OnRequestSuccess(token);
            }));
    }
    
    
    
    void OnSignInError(string error)
    {
        errorWindow.SetActive(true);
        errorWindow.SetActive(true);
        errorMsgTxt.text = error;
    }

    private void OnSignInSuccess(string success)
    {
        // A false result shows the version error and skips every step below, including the token
        // request and the level data fetch.
        if (!userAccountManager.SignInUser(success, newestApplicationVersion))
        {
            applicationVersionError.SetActive(true);
            return;
        }
        CreateAutoSignInAuthenticationToken();
        myAccountWindow.SetActive(true);
        _localDataCloudDataManager.hasNewDataUploadJob = true;
        userAccountManager.GetLevelData();
        errorWindow.SetActive(false);
    }

    void OnRequestSuccess(string success)
    {
        errorWindow.SetActive(false);
    }
}
