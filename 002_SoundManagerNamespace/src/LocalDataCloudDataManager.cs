using UnityEngine;
using UnityEngine.SceneManagement;

public class LocalDataCloudDataManager : MonoBehaviour
{
	public bool hasNewDataUploadJob;

	public void SyncLocalDataWithCloud(System.Action<string> onFailed, System.Action<string> onSucceeded)
	{
	}

	public void OverrideLocalDataWithCloudDataTotalPlayTime(int totalTimePlayed)
	{
	}

	/// <summary>
	/// Each Prepare method packs one category of local progress into a single string; the matching
	/// Override method takes that category from the cloud.
	/// </summary>
	public string PrepareSaveData()
	{
		return null;
	}

	public string PrepareSaveDataSurvivalHighScores()
	{
		return null;
	}

	public string PrepareSaveDataCampaignsUnlocked()
	{
		return null;
	}

	public string PrepareSaveDataCampaignLevelsCompleted()
	{
		return null;
	}

	public string PrepareSaveDataCreativeLocalGames()
	{
		return null;
	}

	/// <summary>
	/// Each Override method takes the cloud data already split into a string array, one array per
	/// data category.
	/// </summary>
	public void OverrideLocalDataWithCloudDataSaveData(string[] cloudData)
	{
	}

	public void OverrideLocalDataWithCloudDataSurvivalHighscores(string[] cloudData)
	{
	}

	public void OverrideLocalDataWithCloudDataCampaignsUnlocked(string[] cloudData)
	{
	}

	public void OverrideLocalDataWithCloudDataCampaignLevelsCompleted(string[] cloudData)
	{
	}

	public void OverrideLocalDataWithCloudDataLocalCreativeLevels(string[] cloudData)
	{
	}
}
