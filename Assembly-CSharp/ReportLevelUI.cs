using TMPro;
using UnityEngine;
using UnityEngine.Networking;

public class ReportLevelUI : MonoBehaviour
{
	public int levelID;
	public bool isReported;
	public LevelPopupUI levelPopupUI;

	// UI components
	public GameObject background;
	public GameObject panelReportedLevel;
	public GameObject serverError;
	public GameObject internetError;

	/// <summary>
	/// Reports the level of the popup it belongs to, or in a level the one being played; a level
	/// already reported shows the reported panel.
	/// </summary>
	void OnEnable()
	{
		levelID = levelPopupUI != null ? levelPopupUI.levelID : PauseMenuOnlineCreativeUI.levelID;
		isReported = levelPopupUI != null ? levelPopupUI.isReported : PauseMenuOnlineCreativeUI.userHasReportedLevel;
		panelReportedLevel.SetActive(isReported);
	}
	
	void OnDisable()
	{
		if (levelPopupUI != null)
		{
			levelPopupUI.isReported = isReported;
		}
		else
		{
			PauseMenuOnlineCreativeUI.userHasReportedLevel = isReported;
		}
		internetError.SetActive(false);
	}

	/// <summary>
	/// isReported is set before the request, so it stays true even if the request fails. levelID
	/// indexes a downloaded row, whose column 3 holds the level name and column 2 the level ID sent
	/// to the server.
	/// </summary>
	public void ReportBtnClicked()
	{
		isReported = true;
		// First, let's see what level we're reporting (pass in raw value because we don't want nulls in JSON body)
		// Then, we need to see if the {userID + levelID} is there and how many reports this user has
		StartCoroutine(this.PostAndGetRequest(Utilities.TorsaNiaDatabaseLink + "User_Report_Level_Fetch.php", 
			Utilities.Body("levelName", DownloadedTools.downloadedLevelListDataArr[levelID][3], 
            "levelIDToEdit", DownloadedTools.downloadedLevelListDataArr[levelID][2], 
            "username", Utilities.username, 
            "idtoken", Utilities.userIdToken),
        (error) => OnReportError(error),
        (success) => OnReportSuccess(success)));
	}

	private void OnReportError(string error) 
	{
		// Any failure of the report request shows the internet error panel.
		internetError.SetActive(true); print("Error Fetching level data online" + error);
	}

	private void OnReportSuccess(string success) 
	{
		panelReportedLevel.SetActive(true);
	}
}
