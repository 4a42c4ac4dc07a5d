using System;
using TMPro;
using UnityEngine;

public class GameStatistics : MonoBehaviour
{
	/// <summary>
	/// These save keys are static and shared by every instance. The static constructor fills them
	/// before the class is first used.
	/// </summary>
	public static string _totalMoneySpentSaveKey;

	public static string _totalTimePlayedSaveKey;

	public static string _riflemenKilledSaveKey;

	public static string _asssaultKilledSaveKey;

	public static string _machinegunnersKilledSaveKey;

	public static string _specialmenKilledSaveKey;

	public static string _vehiclesKilledSaveKey;

	public static string _riflemenLostSaveKey;

	public static string _asssaultLostSaveKey;

	public static string _machinegunnersLostSaveKey;

	public static string _specialmenLostSaveKey;

	public static string _vehiclesLostSaveKey;

	public TextMeshProUGUI unitsKilledTextUI;

	public TextMeshProUGUI unitsLostTextUI;

	public TextMeshProUGUI unitsTextUI;

	public TextMeshProUGUI moneySpentTextUI;

	public TextMeshProUGUI timePlayedTextUI;

	/// <summary>
	/// Two-dimensional table of unit names used when building the statistics text.
	/// </summary>
	private string[,] unitNamesTranslated;

	public GameObject statisticsPanel;

	public static int GetUnitInfo(string _saveKey)
	{
		return default(int);
	}

	public static void SaveUnitInfo(string _saveKey)
	{
	}

	public static void SaveMoneySpent(int _moneySpent)
	{
	}

	public int GetMoneySpent()
	{
		return default(int);
	}

	public static void SaveTimePlayed()
	{
	}

	/// <summary>
	/// Returns a TimeSpan, so the display can split the stored total into hours, minutes and
	/// seconds.
	/// </summary>
	public TimeSpan GetTimePlayed()
	{
		return default(TimeSpan);
	}

	public void DisplayStatistics()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// On Android, pause fires when the app goes to the background. Quit may never be called there,
	/// so saving on pause matters.
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
	}

	private void OnApplicationQuit()
	{
	}

	static GameStatistics()
	{
	}
}
