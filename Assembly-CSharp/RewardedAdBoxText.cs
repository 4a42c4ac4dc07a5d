using TMPro;
using UnityEngine;

public class RewardedAdBoxText : MonoBehaviour
{
	// Our script here is to update this private component, since there is no editor access for boolean arrays
	private AdManagerUI _adManager;

	void Awake()
	{
		// There is a certain order to Awake... but it probably defaults to the same as the script referenced
		_adManager = FindObjectOfType<AdManagerUI>();
	}

	void OnEnable()
	{
		if(_adManager != null) 
		{
			// Slot 3 marks this reward as used while the box is shown. One handler, attached on the
			// first enable, sets slot 3 back to false when an ad completes.
			_adManager.adGameRewardUsed[3] = true;
			// Attach the method to the onComplete method, once
			_adManager.onAdCompleteActions -= RewardAvailable;
			_adManager.onAdCompleteActions += RewardAvailable;
		}
	}

	void RewardAvailable()
	{
		_adManager.adGameRewardUsed[3] = false;
	}
}
