/*
 * Registers for the ad SDK's start-up event and the rewarded ad events, then starts the SDK. A
 * successful start-up loads the first rewarded ad and each closed ad loads the next, so
 * ShowRewardedAds only shows one when the SDK reports it loaded. Every other event is only logged.
 */
using Yodo1.MAS;
using UnityEngine;

/// <summary>
/// Sets up, loads and shows rewarded video ads through Yodo1 MAS.
/// </summary>
public class TestAdManager : MonoBehaviour
{
	public void Start()
	{
		// Both sets of handlers are attached before the SDK is started, so its start-up result and
		// the first ad's events reach them.
		Yodo1U3dMasCallback.OnSdkInitializedEvent += OnSdkInitialized;
		InitializeRewardedAds();
		Yodo1U3dMas.InitializeMasSdk();
	}

	private void InitializeRewardedAds()
	{
		Yodo1U3dRewardAd.OnAdLoadedEvent += OnRewardAdLoadedEvent;
		Yodo1U3dRewardAd.OnAdLoadFailedEvent += OnRewardAdLoadFailedEvent;
		Yodo1U3dRewardAd.OnAdOpenedEvent += OnRewardAdOpenedEvent;
		Yodo1U3dRewardAd.OnAdOpenFailedEvent += OnRewardAdOpenFailedEvent;
		Yodo1U3dRewardAd.OnAdClosedEvent += OnRewardAdClosedEvent;
		Yodo1U3dRewardAd.OnAdEarnedEvent += OnRewardAdEarnedEvent;
	}

	private void RequestRewardedAds()
	{
		Yodo1U3dRewardAd.GetInstance().LoadAd();
	}

	public void ShowRewardedAds()
	{
		// With no ad loaded the call only logs; a new load is requested only after start-up or a
		// closed ad.
		if (Yodo1U3dRewardAd.GetInstance().IsLoaded())
		{
			Yodo1U3dRewardAd.GetInstance().ShowAd();
		}
		else
		{
			Debug.Log("Reward ad is not loaded yet.");
		}
	}

	private void OnRewardAdLoadedEvent(Yodo1U3dRewardAd ad)
	{
		Debug.Log("Reward ad loaded.");
	}

	private void OnRewardAdLoadFailedEvent(Yodo1U3dRewardAd ad, Yodo1U3dAdError adError)
	{
		Debug.Log("Reward ad load failed: " + adError);
	}

	private void OnRewardAdOpenedEvent(Yodo1U3dRewardAd ad)
	{
		Debug.Log("Reward ad opened.");
	}

	private void OnRewardAdOpenFailedEvent(Yodo1U3dRewardAd ad, Yodo1U3dAdError adError)
	{
		Debug.Log("Reward ad open failed: " + adError);
	}

	private void OnRewardAdClosedEvent(Yodo1U3dRewardAd ad)
	{
		Debug.Log("Reward ad closed.");
		RequestRewardedAds();
	}

	private void OnRewardAdEarnedEvent(Yodo1U3dRewardAd ad)
	{
		Debug.Log("Reward ad earned.");
	}

	/// <summary>
	/// Receives the result of SDK start-up; success is false when start-up failed.
	/// </summary>
	private void OnSdkInitialized(bool success, Yodo1U3dAdError error)
	{
		if (success)
		{
			Debug.Log("Ad SDK initialized.");
			RequestRewardedAds();
		}
		else
		{
			Debug.Log("Ad SDK initialization failed: " + error);
		}
	}

}
