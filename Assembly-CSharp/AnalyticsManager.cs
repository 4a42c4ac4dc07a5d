using UnityEngine;
using System;
using Random=UnityEngine.Random;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;
using Unity.Services.Analytics;
using Unity.Services.Core;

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
        await UnityServices.InitializeAsync(new InitializationOptions());
        AskForConsent();
    }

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
            AnalyticsService.Instance.StartDataCollection();
        }
    }

    // Call this function when your end user has given you the consent to collect diagnostics for analytics purposes
    public void GiveConsent()
    {
        PlayerPrefs.SetInt(_isConsentGivenKey, 1);
        AskForConsent();
    }

    // Call this function when your end user has NOT given you the consent to collect diagnostics for analytics purposes
    public void DenyConsent()
    {
        PlayerPrefs.SetInt(_isConsentGivenKey, 0);
        AnalyticsService.Instance.StopDataCollection();
        _consentPopupWindow.SetActive(false);
    }

    // Call this function when your have the "Forget me" option and end user has requested his/her data to get deleted
    public void RequestDataDeletion()
    {
        PlayerPrefs.DeleteKey(_isConsentGivenKey);
        AnalyticsService.Instance.RequestDataDeletion();
    }

    public bool IsConsentGiven()
    {
        return PlayerPrefs.GetInt(_isConsentGivenKey, 0) == 1;
    }

    public void CampaignLevelLoadedEvent()
    {
        AnalyticsService.Instance.RecordEvent("campaignLevelLoaded");
    }

    public void CreativeLevelLoadedEvent()
    {
        AnalyticsService.Instance.RecordEvent("creativeLevelLoaded");
    }

    public void OnlineCreativeLevelLoadedEvent()
    {
        AnalyticsService.Instance.RecordEvent("onlineCreativeLevelLoaded");
    }

    public void SurvivalCreativeLevelLoadedEvent()
    {
        AnalyticsService.Instance.RecordEvent("survivalCreativeLevelLoaded");
    }
}
