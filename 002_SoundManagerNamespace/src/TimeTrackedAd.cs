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

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void OnApplicationFocus(bool hasFocus)
	{
	}

	private void OnApplicationPause(bool isPaused)
	{
	}

	/// <summary>
	/// Has the signature of the SceneManager active scene changed event.
	/// </summary>
	private void ChangedActiveScene(Scene current, Scene next)
	{
	}

	private void Update()
	{
	}

	public void ClaimReward()
	{
	}

}
