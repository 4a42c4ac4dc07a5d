using TMPro;
using UnityEngine;

public class SignInUI : MonoBehaviour
{
    public GameObject errorWindow;
    public GameObject myAccountWindow;
    public TMP_InputField emailInputField;
    public TMP_InputField passwordInputField;
    public TextMeshProUGUI errorMsgTxt;
    /// <summary>
    /// Holds the newest application version string and the popup for a version mismatch.
    /// </summary>
    public string newestApplicationVersion;
    public GameObject applicationVersionError;

    private UserAccountManager userAccountManager;
    private AutoSignInUI autoSignInUI;
    private LocalDataCloudDataManager _localDataCloudDataManager;

    void Start()
    {
    }

    void OnEnable()
    {
    }
    
 

    public void SignInBtnClicked()
    {
    }


    public void CreateAutoSignInAuthenticationToken()
    {
    }
    
    
    
    void OnSignInError(string error)
    {
        // Shows the sign-in error window with the error text from the server.
        errorWindow.SetActive(true);
        errorWindow.SetActive(true);
        errorMsgTxt.text = error;
    }

    private void OnSignInSuccess(string success)
    {
        // After a successful sign-in, a cloud upload is flagged and the account's level data is
        // requested. Both managers must be assigned first.
        _localDataCloudDataManager.hasNewDataUploadJob = true;
        userAccountManager.GetLevelData();
        errorWindow.SetActive(false);
    }

    void OnRequestSuccess(string success)
    {
        errorWindow.SetActive(false);
    }
}
