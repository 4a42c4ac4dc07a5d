using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LocalDataCloudDataManager : MonoBehaviour
{
	public bool hasNewDataUploadJob;

	/// <summary>
	/// The PlayerPrefs keys of the saved games, the survival high scores (the side buttons' save
	/// names) and the local creative levels, as the scene lists them.
	/// </summary>
	public string[] saveDataKeys;

	public string[] survivalHighscoreKeys;

	public string[] creativeLevelKeys;

	private const string CampaignsUnlockedKey = "NationsUnlocked";

	private void Awake()
	{
		PlayerManager.saveToCloud = upload => hasNewDataUploadJob = upload;
	}

	/// <summary>
	/// A flagged upload waits until the signed-in account's data has come down, so that it does not
	/// overwrite the cloud data before it replaced the local.
	/// </summary>
	private void Update()
	{
		if (hasNewDataUploadJob && User.CurrentUser != null && UserAccountManager.lastTimestamp > 0)
		{
			hasNewDataUploadJob = false;
			SyncLocalDataWithCloud(error => print("Cloud upload failed: " + error), success => print("Cloud upload: " + success));
		}
	}

	/// <summary>
	/// Uploads every kind of local progress and the total play time as the account's cloud data.
	/// </summary>
	public void SyncLocalDataWithCloud(System.Action<string> onFailed, System.Action<string> onSucceeded)
	{
		StartCoroutine(this.PostAndGetRequest(Utilities.TorsaNiaDatabaseLink + "Sync_Data.php",
			Utilities.Body("username", Utilities.username, "idtoken", Utilities.userIdToken,
				"SaveData", PrepareSaveData(),
				"SurvivalHighScores", PrepareSaveDataSurvivalHighScores(),
				"CampaignsUnlocked", PrepareSaveDataCampaignsUnlocked(),
				"CampaignLevelsCompleted", PrepareSaveDataCampaignLevelsCompleted(),
				"LocalCreativeLevels", PrepareSaveDataCreativeLocalGames(),
				"TotalTimePlayed", ((int)PlayerPrefs.GetFloat(GameStatistics._totalTimePlayedSaveKey)).ToString()),
			onFailed, onSucceeded));
	}

	/// <summary>
	/// Writes the account's cloud data, as the server sends it, over the local data; a kind the cloud
	/// does not hold leaves the local one as it is.
	/// </summary>
	public void OverrideLocalDataWithCloudData(string cloudData)
	{
		JSONNode cloud = JSONNode.Parse(cloudData);
		Func<string, string[]> entries = name => cloud[name].Value.Split(',', StringSplitOptions.RemoveEmptyEntries);
		OverrideLocalDataWithCloudDataSaveData(entries("SaveData"));
		OverrideLocalDataWithCloudDataSurvivalHighscores(entries("SurvivalHighScores"));
		OverrideLocalDataWithCloudDataCampaignsUnlocked(entries("CampaignsUnlocked"));
		OverrideLocalDataWithCloudDataCampaignLevelsCompleted(entries("CampaignLevelsCompleted"));
		OverrideLocalDataWithCloudDataLocalCreativeLevels(entries("LocalCreativeLevels"));
		if (cloud["TotalTimePlayed"] != null)
		{
			OverrideLocalDataWithCloudDataTotalPlayTime(cloud["TotalTimePlayed"].AsInt);
		}
	}

	public void OverrideLocalDataWithCloudDataTotalPlayTime(int totalTimePlayed)
	{
		PlayerPrefs.SetFloat(GameStatistics._totalTimePlayedSaveKey, totalTimePlayed);
	}

	/// <summary>
	/// Each Prepare method packs one category of local progress into a single string; the matching
	/// Override method takes that category from the cloud.
	/// </summary>
	public string PrepareSaveData()
	{
		return Pack(saveDataKeys, true);
	}

	public string PrepareSaveDataSurvivalHighScores()
	{
		return Pack(survivalHighscoreKeys, false);
	}

	public string PrepareSaveDataCampaignsUnlocked()
	{
		return Pack(new[] { CampaignsUnlockedKey }, false);
	}

	public string PrepareSaveDataCampaignLevelsCompleted()
	{
		return Pack(new[] { GameManager.TOTAL_LEVELS_COMPLETED_STR_KEY }, false);
	}

	public string PrepareSaveDataCreativeLocalGames()
	{
		return Pack(creativeLevelKeys, true);
	}

	/// <summary>
	/// Each Override method takes the cloud data already split into a string array, one array per
	/// data category.
	/// </summary>
	public void OverrideLocalDataWithCloudDataSaveData(string[] cloudData)
	{
		Unpack(cloudData, true);
	}

	public void OverrideLocalDataWithCloudDataSurvivalHighscores(string[] cloudData)
	{
		Unpack(cloudData, false);
	}

	public void OverrideLocalDataWithCloudDataCampaignsUnlocked(string[] cloudData)
	{
		Unpack(cloudData, false);
	}

	public void OverrideLocalDataWithCloudDataCampaignLevelsCompleted(string[] cloudData)
	{
		Unpack(cloudData, false);
	}

	public void OverrideLocalDataWithCloudDataLocalCreativeLevels(string[] cloudData)
	{
		Unpack(cloudData, true);
	}

	/// <summary>
	/// The stored keys as "key:value" entries joined by commas; text values go as Base64, so that no
	/// comma, colon or quote of a saved level breaks the entries or the request.
	/// </summary>
	private static string Pack(IEnumerable<string> keys, bool text)
	{
		return string.Join(",", keys.Where(PlayerPrefs.HasKey).Select(key => key + ":" +
			(text ? Convert.ToBase64String(Encoding.UTF8.GetBytes(PlayerPrefs.GetString(key))) : PlayerPrefs.GetInt(key).ToString())));
	}

	private static void Unpack(string[] cloudData, bool text)
	{
		foreach (string entry in cloudData)
		{
			int colon = entry.LastIndexOf(':');
			string key = entry.Substring(0, colon), value = entry.Substring(colon + 1);
			if (text)
			{
				PlayerPrefs.SetString(key, Encoding.UTF8.GetString(Convert.FromBase64String(value)));
			}
			else
			{
				PlayerPrefs.SetInt(key, int.Parse(value));
			}
		}
	}
}
