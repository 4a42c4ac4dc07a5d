/*
 * The game's lifetime totals are kept in PlayerPrefs: kills and losses for each unit type, money
 * spent and seconds played. Static methods let other code add to these totals. An instance adds
 * play time every frame, writes the stored values to disk on pause and on quit, and through
 * DisplayStatistics reads every total and passes them to BattleStatistics.ShowStatistics with its
 * text fields. The static constructor sets the key strings before any of these members are used.
 */
using System;
using TMPro;
using UnityEngine;

public class GameStatistics : MonoBehaviour
{
	/// <summary>
	/// These strings are the PlayerPrefs names. Renaming one leaves the totals already stored under
	/// the old name behind.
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

	/// <summary>
	/// The killed and lost keys in the order of unitNamesTranslated.
	/// </summary>
	public static string[] KilledSaveKeys;

	public static string[] LostSaveKeys;

	public TextMeshProUGUI unitsKilledTextUI;

	public TextMeshProUGUI unitsLostTextUI;

	public TextMeshProUGUI unitsTextUI;

	public TextMeshProUGUI moneySpentTextUI;

	public TextMeshProUGUI timePlayedTextUI;

	/// <summary>
	/// Each row is a unit type, with its English name in the first column and its Swedish name in
	/// the second. Row i must line up with entry i of KilledSaveKeys and LostSaveKeys.
	/// </summary>
	private string[,] unitNamesTranslated = new string[,]
	{
		{ "Riflemen", "Gevärsskyttar" },
		{ "Assault", "Stormtrupper" },
		{ "Machine gunners", "Kulspruteskyttar" },
		{ "Special units", "Specialförband" },
		{ "Vehicles", "Fordon" }
	};

	public GameObject statisticsPanel;

	public static int GetUnitInfo(string _saveKey)
	{
		// PlayerPrefs.GetInt returns 0 for a key that has never been set, so every count starts
		// from zero.
		return PlayerPrefs.GetInt(_saveKey);
	}

	/// <summary>
	/// Adds one unit to the total under the key.
	/// </summary>
	public static void SaveUnitInfo(string _saveKey)
	{
		// The count is read and then written back, so a stored 7 becomes 8.
		PlayerPrefs.SetInt(_saveKey, GetUnitInfo(_saveKey) + 1);
	}

	/// <summary>
	/// Adds the amount to the total money spent; whatever spends money calls this.
	/// </summary>
	public static void SaveMoneySpent(int _moneySpent)
	{
		PlayerPrefs.SetInt(_totalMoneySpentSaveKey, PlayerPrefs.GetInt(_totalMoneySpentSaveKey) + _moneySpent);
	}

	public int GetMoneySpent()
	{
		return PlayerPrefs.GetInt(_totalMoneySpentSaveKey);
	}

	/// <summary>
	/// Adds this frame's game time, so a paused game (time scale 0) adds nothing.
	/// </summary>
	public static void SaveTimePlayed()
	{
		PlayerPrefs.SetFloat(_totalTimePlayedSaveKey, PlayerPrefs.GetFloat(_totalTimePlayedSaveKey) + Time.deltaTime);
	}

	public TimeSpan GetTimePlayed()
	{
		// The stored value is in seconds, so 3725 is shown as 1 hour, 2 minutes and 5 seconds.
		return TimeSpan.FromSeconds(PlayerPrefs.GetFloat(_totalTimePlayedSaveKey));
	}

	public void DisplayStatistics()
	{
		statisticsPanel.SetActive(true);
		// Array.ConvertAll turns each key into its stored count, so the killed and lost arrays
		// keep the same order as the rows of unitNamesTranslated.
		BattleStatistics.ShowStatistics(unitNamesTranslated, Array.ConvertAll(KilledSaveKeys, GetUnitInfo), Array.ConvertAll(LostSaveKeys, GetUnitInfo),
			GetMoneySpent(), GetTimePlayed(), unitsTextUI, unitsKilledTextUI, unitsLostTextUI, moneySpentTextUI, timePlayedTextUI);
	}

	private void Update()
	{
		SaveTimePlayed();
	}

	private void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			// Writes the pending totals to disk when the app goes to the background.
			PlayerPrefs.Save();
		}
	}

	private void OnApplicationQuit()
	{
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The static constructor runs before any static member is first used, so the keys and both key
	/// arrays are ready before any save or read.
	/// </summary>
	static GameStatistics()
	{
		_totalMoneySpentSaveKey = "TotalMoneySpent";
		_totalTimePlayedSaveKey = "TotalTimePlayed";
		_riflemenKilledSaveKey = "RiflemenKilled";
		_asssaultKilledSaveKey = "AssaultKilled";
		_machinegunnersKilledSaveKey = "MachinegunnersKilled";
		_specialmenKilledSaveKey = "SpecialmenKilled";
		_vehiclesKilledSaveKey = "VehiclesKilled";
		_riflemenLostSaveKey = "RiflemenLost";
		_asssaultLostSaveKey = "AssaultLost";
		_machinegunnersLostSaveKey = "MachinegunnersLost";
		_specialmenLostSaveKey = "SpecialmenLost";
		_vehiclesLostSaveKey = "VehiclesLost";
		// The order here is riflemen, assault, machine gunners, special units and vehicles, the
		// same order as the name rows.
		KilledSaveKeys = new[] { _riflemenKilledSaveKey, _asssaultKilledSaveKey, _machinegunnersKilledSaveKey, _specialmenKilledSaveKey, _vehiclesKilledSaveKey };
		LostSaveKeys = new[] { _riflemenLostSaveKey, _asssaultLostSaveKey, _machinegunnersLostSaveKey, _specialmenLostSaveKey, _vehiclesLostSaveKey };
	}
}
