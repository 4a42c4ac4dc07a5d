using UnityEngine;
using TMPro;


public class AutoSignInUI : MonoBehaviour
{
    private UserAccountManager userAccountManager;
    private LocalDataCloudDataManager _localDataCloudDataManager;
    public TextMeshProUGUI textAutoSignInStatus;
    public GameObject buttonClosePanel;
    /// <summary>
    /// Version string kept in a public field so it can be set in the Inspector.
    /// </summary>
    public string newestApplicationVersion = "4.1.0";
    public GameObject applicationVersionError;
    /// <summary>
    /// Static, so the value is shared by every instance and persists across scene loads.
    /// </summary>
    private static bool firstBootUp = true; 


    private void Awake()
    {
        
    }

    private void Start()
    {
        
    }


    private void OnSignInError(string error)
    {
        
    }

    private void OnSignInSuccess(string success)
    {
                              
    }
}
