using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

/// <summary>
/// Reward button that can only be used again once a countdown has run out.
/// </summary>
public class TimeTrackedAd : MonoBehaviour
{
    public string playerPrefsDateTime;

    private bool canClick;

	/// <summary>
	/// Static, so it is shared by every instance and kept across scene loads.
	/// </summary>
	private static bool onApplicationEnter;

    public GameObject adItems;

    public Button rewardBtn;

    public TextMeshProUGUI countdownTxt;

    private double waitTime;

    private double timeRemaining;

    private TimeSpan timeSpan;

	/// <summary>
	/// Public for other scripts to set; hidden from the Inspector.
	/// </summary>
	[HideInInspector]
    public WeaponManager weaponManager;

	/// <summary>
	/// The survival points that a claim pays.
	/// </summary>
	private const int RewardPoints = 50;

	private bool claiming;

	private void Awake()
	{
		// An hour between two claims.
		waitTime = 3600;
		SceneManager.activeSceneChanged += ChangedActiveScene;
		AdManagerNew.OnRewardedAdWatched += RewardedAdWatched;
		AdManagerNew.OnShowAdFailed += ShowAdFailed;
	}

	private void OnDestroy()
	{
		SceneManager.activeSceneChanged -= ChangedActiveScene;
		AdManagerNew.OnRewardedAdWatched -= RewardedAdWatched;
		AdManagerNew.OnShowAdFailed -= ShowAdFailed;
	}

	private void Start()
	{
		weaponManager = FindObjectOfType<WeaponManager>();
		onApplicationEnter = true;
	}

	private void OnApplicationFocus(bool hasFocus)
	{
		onApplicationEnter |= hasFocus;
	}

	private void OnApplicationPause(bool isPaused)
	{
		onApplicationEnter |= !isPaused;
	}

	/// <summary>
	/// Has the signature of the SceneManager active scene changed event.
	/// </summary>
	private void ChangedActiveScene(Scene current, Scene next)
	{
		onApplicationEnter = true;
	}

	/// <summary>
	/// On entering, the time left is worked out again from the stored claim time, so time spent
	/// away counts; in between it runs down with the frames.
	/// </summary>
	private void Update()
	{
		if (onApplicationEnter)
		{
			onApplicationEnter = false;
			string claimed = PlayerPrefs.GetString(playerPrefsDateTime);
			timeRemaining = claimed == "" ? 0 : waitTime - (DateTime.Now - DateTime.FromBinary(long.Parse(claimed))).TotalSeconds;
		}
		timeRemaining -= Time.unscaledDeltaTime;
		canClick = timeRemaining <= 0;
		rewardBtn.interactable = canClick;
		adItems.SetActive(canClick);
		timeSpan = TimeSpan.FromSeconds(Math.Max(Math.Ceiling(timeRemaining), 0));
		countdownTxt.text = canClick ? "" : timeSpan.ToString(@"hh\:mm\:ss");
	}

	public void ClaimReward()
	{
		if (canClick)
		{
			claiming = true;
			AdManagerNew.Instance.ShowRewardedAds(AdManagerNew.Instance.PlacementSurvival);
		}
	}

	private void RewardedAdWatched(string placement)
	{
		if (claiming && placement == AdManagerNew.Instance.PlacementSurvival)
		{
			weaponManager.SurvivalPoints += RewardPoints;
			PlayerPrefs.SetString(playerPrefsDateTime, DateTime.Now.ToBinary().ToString());
			timeRemaining = waitTime;
		}
		claiming = false;
	}

	/// <summary>
	/// A claim whose ad fails to show is over.
	/// </summary>
	private void ShowAdFailed()
	{
		claiming = false;
	}

}
