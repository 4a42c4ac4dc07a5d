/*
 * Signs in with the stored token once per session: the first Start posts the token to
 * Auto_Sign_In.php and shows the status, and any later instance deactivates itself. A failure
 * shows the error and opens the sign-in window. A success goes to UserAccountManager.SignInUser
 * with the expected version, then either shows the version error or flags local data for upload
 * and loads level data.
 */
using UnityEngine;
using TMPro;


public class AutoSignInUI : MonoBehaviour
{
    private UserAccountManager userAccountManager;
    private LocalDataCloudDataManager _localDataCloudDataManager;
    public TextMeshProUGUI textAutoSignInStatus;
    public GameObject buttonClosePanel;
    public string newestApplicationVersion = "4.1.0";
    public GameObject applicationVersionError;
    /// <summary>
    /// Static, so it survives scene loads; only the first Start of the session finds it true.
    /// </summary>
    private static bool firstBootUp = true; 


    private void Awake()
    {
        userAccountManager = FindObjectOfType<UserAccountManager>();
        _localDataCloudDataManager = FindObjectOfType<LocalDataCloudDataManager>();
    }

    /// <summary>
    /// Only the first boot of a session signs in with the stored token.
    /// </summary>
    private void Start()
    {
        if (!firstBootUp)
        {
            gameObject.SetActive(false);
            return;
        }
        firstBootUp = false;
        // The close button stays hidden until the request answers.
        buttonClosePanel.SetActive(false);
        textAutoSignInStatus.text = "Signing in...";
        StartCoroutine(this.PostAndGetRequest(Utilities.TorsaNiaDatabaseLink + "Auto_Sign_In.php",
            Utilities.Body("autoSignInToken", PlayerPrefs.GetString(UserAccountManager.AutoSignInTokenKey)), OnSignInError, OnSignInSuccess));
    }


    private void OnSignInError(string error)
    {
        textAutoSignInStatus.text = "Automatic sign-in failed: " + error;
        buttonClosePanel.SetActive(true);
        userAccountManager.signInOrCreateAccountWindow.SetActive(true);
    }

    private void OnSignInSuccess(string success)
    {
        buttonClosePanel.SetActive(true);
        if (!userAccountManager.SignInUser(success, newestApplicationVersion))
        {
            applicationVersionError.SetActive(true);
            return;
        }
        textAutoSignInStatus.text = "Signed in as " + Utilities.username;
        _localDataCloudDataManager.hasNewDataUploadJob = true;
        userAccountManager.GetLevelData();
    }
}
