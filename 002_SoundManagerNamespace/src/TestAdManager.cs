using Yodo1.MAS;
using UnityEngine;

/// <summary>
/// Sets up, loads and shows rewarded video ads through Yodo1 MAS.
/// </summary>
public class TestAdManager : MonoBehaviour
{
	public void Start()
	{
	}

	private void InitializeRewardedAds()
	{
	}

	private void RequestRewardedAds()
	{
	}

	public void ShowRewardedAds()
	{
	}

	private void OnRewardAdLoadedEvent(Yodo1U3dRewardAd ad)
	{
	}

	private void OnRewardAdLoadFailedEvent(Yodo1U3dRewardAd ad, Yodo1U3dAdError adError)
	{
	}

	private void OnRewardAdOpenedEvent(Yodo1U3dRewardAd ad)
	{
	}

	private void OnRewardAdOpenFailedEvent(Yodo1U3dRewardAd ad, Yodo1U3dAdError adError)
	{
	}

	private void OnRewardAdClosedEvent(Yodo1U3dRewardAd ad)
	{
	}

	private void OnRewardAdEarnedEvent(Yodo1U3dRewardAd ad)
	{
	}

	/// <summary>
	/// Receives the result of SDK start-up; success is false when start-up failed.
	/// </summary>
	private void OnSdkInitialized(bool success, Yodo1U3dAdError error)
	{
	}

}
