/*
 * Keeps one persistent object that drives Yodo1 MAS rewarded ads. The first instance subscribes
 * its handlers to the SDK's reward-ad events and starts a load, and any later copy is destroyed
 * before it subscribes. ShowRewardedAds stores the placement, shows the ad and then requests a
 * load if none is ready. The earned event hands that stored placement to OnRewardedAdWatched
 * listeners. A show with no loaded ad, or an open failure reported by the SDK, raises
 * OnShowAdFailed instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;
using Yodo1.MAS;
using UnityEngine.SceneManagement;

public class AdManagerNew : MonoBehaviour
{
    public readonly string PlacementLevel = "Level";
    public readonly string PlacementCreative = "Creative";
    public readonly string PlacementCreativeOnline = "CreativeOnline";
    public readonly string PlacementSurvival = "Survival";

    /// <summary>
    /// Set just before each show and read by the earned handler, so a reward is tagged with the
    /// most recent placement; it stays null until the first show.
    /// </summary>
    private string _currentPlacement = null;
    
    public static Action<string> OnRewardedAdWatched;
    public static Action OnShowAdFailed;
    
    static AdManagerNew instance;
    public static AdManagerNew Instance { get { return instance; } private set { instance = value; } }

    void Awake()
    {
        if (Instance)
        {
            // DestroyImmediate removes the duplicate in the same frame, so the SDK handlers stay
            // subscribed exactly once.
            DestroyImmediate(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            InitializeRewardedAds();
        }
    }

    void Start()
    {
    }

    private void InitializeRewardedAds()
    {
        // Register reward ad events
        Yodo1U3dRewardAd.OnAdLoadedEvent += OnRewardAdLoadedEvent;
        Yodo1U3dRewardAd.OnAdLoadFailedEvent += OnRewardAdLoadFailedEvent;
        Yodo1U3dRewardAd.OnAdOpenedEvent += OnRewardAdOpenedEvent;
        Yodo1U3dRewardAd.OnAdOpenFailedEvent += OnRewardAdOpenFailedEvent;
        Yodo1U3dRewardAd.OnAdClosedEvent += OnRewardAdClosedEvent;
        Yodo1U3dRewardAd.OnAdEarnedEvent += OnRewardAdEarnedEvent;

        // Load the reward ad first and serval seconds later show it.
        if (!Yodo1U3dRewardAd.GetInstance().IsLoaded())
        {
            Debug.Log("Load Reward ad");
            Yodo1U3dRewardAd.GetInstance().LoadAd();
        }
    }

    private void RequestRewardedAds()
    {
        if (!Yodo1U3dRewardAd.GetInstance().IsLoaded())
        {
            Debug.Log("Load Reward ad");
            Yodo1U3dRewardAd.GetInstance().LoadAd();
        }
    }

    /// <summary>
    /// Fires OnShowAdFailed when no ad is loaded.
    /// </summary>
    public void ShowRewardedAds(string placement)
    {
        if (!Yodo1U3dRewardAd.GetInstance().IsLoaded())
        {
            Debug.Log("You need load the Reward ad before show.");
            OnShowAdFailed?.Invoke();
            return;
        }
        // Stored before ShowAd because the earned event, which can only follow a show, reads it.
        _currentPlacement = placement;
        Yodo1U3dRewardAd.GetInstance().ShowAd(placement);
        // Loads the next ad only if the SDK reports nothing loaded at this point.
        RequestRewardedAds();
    }

    void OnRewardAdLoadedEvent(Yodo1U3dRewardAd ad)
    {
        Debug.Log("Reward Ad loaded.");
    }

    void OnRewardAdLoadFailedEvent(Yodo1U3dRewardAd ad, Yodo1U3dAdError adError)
    {
        Debug.Log("Reward Ad load failed, code: " + adError.GetCode() + ", error: " + adError.GetMessage());
    }

    void OnRewardAdOpenedEvent(Yodo1U3dRewardAd ad)
    {
        // The closed handler logs false here, so these log lines mark opening and closing; the
        // reward itself arrives through the earned event.
        OnRewardAdResult(true, null);
        Debug.Log("Reward Ad didOpen.");
    }

    void OnRewardAdOpenFailedEvent(Yodo1U3dRewardAd ad, Yodo1U3dAdError adError)
    {
        Debug.Log("Reward Ad open failed, code: " + adError.GetCode() + ", error: " + adError.GetMessage());
        OnShowAdFailed?.Invoke();
    }

    void OnRewardAdClosedEvent(Yodo1U3dRewardAd ad)
    {
        OnRewardAdResult(false, null);
        Debug.Log("Reward Ad didClose.");
    }

    void OnRewardAdEarnedEvent(Yodo1U3dRewardAd ad)
    {
        // Passes the placement from the last ShowRewardedAds call, for example "Survival" when
        // ShowRewardedAds(PlacementSurvival) started this ad.
        OnRewardedAdWatched?.Invoke(_currentPlacement);
    }

    void OnRewardAdResult(bool success, Yodo1U3dAdError error)
    {
        Debug.Log("Reward Ad success: " + success + ", error: " + error?.GetMessage());
    }
}
