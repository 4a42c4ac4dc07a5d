using UnityEngine;
using System;
using Random=UnityEngine.Random;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

public class AnalyticsManager : MonoBehaviour
{
    [SerializeField] private GameObject _consentPopupWindow;
    private string _isConsentGivenKey = "IsConsentGiven";

    static AnalyticsManager instance;

    public static AnalyticsManager Instance { get { return instance; } private set { instance = value; } }

    private void Awake()
    {
        if (Instance)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Debug.Log("AnalyticsManager");
            Instance = this;
            // DontDestroyOnLoad on the component keeps its whole GameObject.
            DontDestroyOnLoad(this);
        }
    }

    private async void Start()
    {
        
    }

    /// <summary>
    /// Nothing shown calls this. With IsConsentGiven always false, it would always show the popup.
    /// </summary>
    private void AskForConsent()
    {
        bool isGiven = IsConsentGiven();
        if (!isGiven)
        {
            // we haven't asked for consent already - show your consent pop-up here to comply with the GDPR law
            _consentPopupWindow.SetActive(true);
        }
        else
        {
            // consent has been already given, hide the pop-up window
            _consentPopupWindow.SetActive(false);
        }
    }

    // Call this function when your end user has given you the consent to collect diagnostics for analytics purposes
    public void GiveConsent()
    {
        
    }

    // Call this function when your end user has NOT given you the consent to collect diagnostics for analytics purposes
    public void DenyConsent()
    {
        
    }

    // Call this function when your have the "Forget me" option and end user has requested his/her data to get deleted
    public void RequestDataDeletion()
    {
        
    }

    /// <summary>
    /// Always returns false, whatever consent was given.
    /// </summary>
    public bool IsConsentGiven()
    {
        return false;
    }

    public void CampaignLevelLoadedEvent()
    {
    }

    public void CreativeLevelLoadedEvent()
    {
    }

    public void OnlineCreativeLevelLoadedEvent()
    {
    }

    public void SurvivalCreativeLevelLoadedEvent()
    {
    }
}
