using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DigitalRuby.SoundManagerNamespace;
using UnityEngine.SceneManagement;

/// <summary>
/// Statics survive scene loads, carrying search text, dropdown choice, scroll position and the
/// played level's favourite, likes and report state back to the browser.
/// </summary>
public class OnlineLevelsManagerUI : MonoBehaviour
{
    public GameObject selectCreativeGamemodeMenuUI;
    public GameObject onlineLevelsMenuUI;
    public GameObject onlineLevelsMain;
    public GameObject onlineLevelsMainContent;
    public GameObject onlineLevelsUser;
    public GameObject onlineLevelsUserContent;
    public GameObject onlineLevelsPopupBackground;
    public GameObject onlineLevelsPopupPanel;
    public GameObject notSignedInWindow;
    public Sprite[] userProfilePictureImgs;
    public Sprite[] levelTerrainImgs;
    public static bool returnedFromLevel;
    public static string returnedFromLevelLoadedLevelsData;
    public static string returnedFromLevelSearch;
    public static int returnedFromLevelDropDownItemSelected;
    public static float returnedFromLevelLevelsGridScrollRectPos;
    public static int returnedFromLevelID;
    public static bool returnedFromLevelFavorited;
    public static int returnedFromLevelLikes;
    public static bool returnedFromLevelReported;

    /// <summary>
    /// Each "load more" asks for this many levels more.
    /// </summary>
    public const int LevelsPerBatch = 10;

    /// <summary>
    /// The columns of a level's row: the creator's ID and name, level ID, name, description, date,
    /// 14 settings from the player's country on, likes, views, the creator's picture, favourited,
    /// reported, the level's data.
    /// </summary>
    public const int SettingsColumn = 6, LikesColumn = 20, ViewsColumn = 21, CreatorPictureColumn = 22, FavoriteColumn = 23, ReportedColumn = 24, RowLength = 26;

    /// <summary>
    /// Only a signed-in user browses the online levels.
    /// </summary>
    public void OpenOnlineLevels()
    {
        if (!Utilities.userSignedIn)
        {
            notSignedInWindow.SetActive(true);
            return;
        }
        selectCreativeGamemodeMenuUI.SetActive(false);
        onlineLevelsMenuUI.SetActive(true);
        onlineLevelsMain.SetActive(true);
    }

    /// <summary>
    /// The menu plays no online level; back from one, the browser opens as it was left.
    /// </summary>
    private void Start()
    {
        UserAccountManager.onlineMode = false;
        onlineLevelsMain.GetComponent<OnlineLevelsPanelUI>().onlineLevelsManagerUI = this;
        onlineLevelsUser.GetComponent<OnlineLevelsUserPageUI>().onlineLevelsManagerUI = this;
        if (returnedFromLevel)
        {
            OpenOnlineLevels();
        }
    }

    /// <summary>
    /// Asks for the first count levels that match the search, in the sort's order; creator ID 0
    /// takes every creator's levels.
    /// </summary>
    public IEnumerator FetchLevels(MonoBehaviour caller, string search, int sort, int count, int creatorID, Action<string> onError, Action<string> onSuccess)
    {
        return caller.PostAndGetRequest(Utilities.TorsaNiaDatabaseLink + "Fetch_Levels.php", Utilities.Body("username", Utilities.username, "idtoken", Utilities.userIdToken,
            "search", search, "sortBy", sort.ToString(), "levelsToLoad", count.ToString(), "creatorID", creatorID.ToString()), onError, onSuccess);
    }

    /// <summary>
    /// Adds a listing for each level of the reply, keeping each row in DownloadedTools at its level
    /// ID (the level played last shows the state it was left in), shows how many of all the
    /// matching levels are loaded, and returns that count.
    /// </summary>
    public int SpawnLevels(string levelsData, GameObject levelPrefabUI, GameObject levelsGrid, List<GameObject> loadedLevels, TextMeshProUGUI loadedLevelsTxt, Image levelsLoadedIndicatorImg, GameObject loadLevelsBtn)
    {
        JSONNode reply = JSONNode.Parse(levelsData);
        for (JSONNode level; (level = reply["levels"][loadedLevels.Count]) != null;)
        {
            string[] row = Enumerable.Range(0, RowLength).Select(column => level[column].Value).ToArray();
            int id = int.Parse(row[2]);
            if (returnedFromLevel && id == returnedFromLevelID)
            {
                row[LikesColumn] = returnedFromLevelLikes.ToString();
                row[FavoriteColumn] = returnedFromLevelFavorited ? "1" : "0";
                row[ReportedColumn] = returnedFromLevelReported ? "1" : "0";
            }
            if ((DownloadedTools.downloadedLevelListDataArr?.Length ?? 0) <= id)
            {
                Array.Resize(ref DownloadedTools.downloadedLevelListDataArr, id + 1);
            }
            DownloadedTools.downloadedLevelListDataArr[id] = row;
            GameObject listing = Instantiate(levelPrefabUI, levelsGrid.transform);
            int mapType = int.Parse(row[SettingsColumn + 11]);
            listing.GetComponent<OnlineLevelListingUI>().SetDetails(id, int.Parse(row[0]), row[1], row[3], DateTime.Parse(row[5], CultureInfo.InvariantCulture),
                int.Parse(row[LikesColumn]), int.Parse(row[ViewsColumn]), mapType, row[FavoriteColumn] == "1", row[RowLength - 1],
                levelTerrainImgs[mapType], userProfilePictureImgs[int.Parse(row[CreatorPictureColumn])], row[4], row[ReportedColumn] == "1");
            loadedLevels.Add(listing);
        }
        int levelsCount = reply["count"].AsInt;
        loadedLevelsTxt.text = "Loaded " + loadedLevels.Count + " of " + levelsCount;
        levelsLoadedIndicatorImg.fillAmount = levelsCount == 0 ? 1f : (float)loadedLevels.Count / levelsCount;
        loadLevelsBtn.SetActive(loadedLevels.Count < levelsCount);
        return levelsCount;
    }

    /// <summary>
    /// Opens the page of the user whose profile the server sent.
    /// </summary>
    public void OpenUserPage(string profile)
    {
        JSONNode user = JSONNode.Parse(profile);
        onlineLevelsUser.GetComponent<OnlineLevelsUserPageUI>().FakeConstructor(user["userID"].AsInt, user["username"].Value,
            userProfilePictureImgs[user["profilePicture"].AsInt], DateTime.Parse(user["creationDate"].Value, CultureInfo.InvariantCulture),
            user["levelsCreated"].AsInt, user["totalLikes"].AsInt, user["totalPlays"].AsInt);
        onlineLevelsUser.SetActive(true);
    }
}
