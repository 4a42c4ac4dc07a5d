/*
 * Shows one user's profile and a searchable, sortable list of that user's online levels.
 * FakeConstructor fills the profile and stores ClickedUserID, which every LoadLevels call passes
 * to OnlineLevelsManagerUI.FetchLevels. It must therefore run before the page is enabled, or
 * OnEnable's fetch uses the previous ID. Loading works as in the main panel: each request asks for
 * the loaded count plus a batch, and each success rebuilds the grid through SpawnLevels. Unlike
 * the main panel, responses are not saved to OnlineLevelsManagerUI's static fields.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Networking;

public class OnlineLevelsUserPageUI : MonoBehaviour {
    public Image clickedUserProfileImg;
    public TextMeshProUGUI clickedUsernameTxt;
    public TextMeshProUGUI clickedUserJoinedDateTxt;
    public TextMeshProUGUI clickedUserLevelsCreatedTxt;
    public TextMeshProUGUI clickedUserLevelsTotalLikesTxt;
    public TextMeshProUGUI clickedUserLevelsTotalPlaysTxt;

    public Image signedInAccountBtnImg;
    public TextMeshProUGUI signedInAccountUserNameTxt;

    public TMP_Dropdown sortDropDownMenu;
    public TMP_InputField searchInputField;
    public GameObject levelPrefabUI;
    public GameObject levelsGrid;
    public GameObject loadLevelsBtn;
    public GameObject errorMsg;
    public TextMeshProUGUI errorMsgTxt;
    public TextMeshProUGUI loadingLevelsTxt, loadedLevelsTxt;
    public GameObject searchResultPanel;
    public TextMeshProUGUI searchResultTxt, searchResultPanelLevelsFoundTxt;
    public Image levelsLoadedIndicatorImg;

    public List<GameObject> loadedLevels;

    int dropDownItemSelected;

    int levelsLoaded, levelsCount;
    string userInputSearch;

    RectTransform levelsGridRectTransform;
    RectTransform searchResultPanelRectTransform;
    float scrollRectLastValue;

    int _clickedUserID;

    string _clickedUserName;

    Sprite _clickedUserProfilePictureSprite;

    [HideInInspector] public OnlineLevelsManagerUI onlineLevelsManagerUI;

    public int ClickedUserID { get { return _clickedUserID; } set { _clickedUserID = value; } }
    public string ClickedUserName { get { return _clickedUserName; } set { _clickedUserName = value; } }
    public Sprite ClickedUserProfilePictureSprite { get { return _clickedUserProfilePictureSprite; } set { _clickedUserProfilePictureSprite = value; } }

    void Start() {
        
    }

    /// <summary>
    /// Asks for one batch more of the clicked user's levels than is loaded.
    /// </summary>
    void LoadLevels() {
        loadingLevelsTxt.gameObject.SetActive(true);
        // ClickedUserID in the sixth argument narrows the results to this user; with levelsLoaded
        // at zero, only the first batch is asked for.
        StartCoroutine(onlineLevelsManagerUI.FetchLevels(this, userInputSearch, dropDownItemSelected, levelsLoaded + OnlineLevelsManagerUI.LevelsPerBatch, ClickedUserID, OnRequestError, OnRequestSuccess));
    }

    void SpawnLevelUI(string levelData) {
        loadingLevelsTxt.gameObject.SetActive(false);
        errorMsg.SetActive(false);
        // Old objects are destroyed first because each response covers the whole range from the
        // first level.
        ClearLoadedLevels();
        levelsCount = onlineLevelsManagerUI.SpawnLevels(levelData, levelPrefabUI, levelsGrid, loadedLevels, loadedLevelsTxt, levelsLoadedIndicatorImg, loadLevelsBtn);
        // Counted from the spawned objects, so the next LoadLevelsBtnClicked asks for one batch
        // beyond what is shown.
        levelsLoaded = loadedLevels.Count;
        ShowHideSearchResultPanel();
    }

    /// <summary>
    /// The properties keep the ID, name and sprite for later requests, and the labels show the
    /// profile. The join date is shown as a zero-padded year-month-day with no time.
    /// </summary>
    public void FakeConstructor(int userID, string userName, Sprite userProfileSprite, DateTime userAccountCreateDate, int userLevelsCreated, int userLevelsTotalLikes, int userLevelsTotalPlays) {
        ClickedUserID = userID;
        ClickedUserName = userName;
        ClickedUserProfilePictureSprite = userProfileSprite;
        clickedUserProfileImg.sprite = userProfileSprite;
        clickedUsernameTxt.text = userName;
        clickedUserJoinedDateTxt.text = userAccountCreateDate.ToString("yyyy-MM-dd");
        clickedUserLevelsCreatedTxt.text = userLevelsCreated.ToString();
        clickedUserLevelsTotalLikesTxt.text = userLevelsTotalLikes.ToString();
        clickedUserLevelsTotalPlaysTxt.text = userLevelsTotalPlays.ToString();
    }

    /// <summary>
    /// Each opening lists the clicked user's levels from the first batch, unsearched.
    /// </summary>
    void OnEnable() {
        ClearSearch();
    }

    public void LoadLevelsBtnClicked() {
        LoadLevels();
    }

    public void DropDownBtnClicked() {
        dropDownItemSelected = sortDropDownMenu.value;
        // With levelsLoaded at zero, the new sort starts again from the first batch.
        ClearLoadedLevels();
        LoadLevels();
    }

    public void SearchBtnClicked() {
        userInputSearch = searchInputField.text;
        ClearLoadedLevels();
        LoadLevels();
    }

    public void BackBtnClicked() {
        // Only this page is deactivated; no other menu is shown or hidden here.
        gameObject.SetActive(false);
    }

    bool ScrollRectScrollingUp(float value) {
        
        return default;
    }

    public void ShowHideSearchResultPanel() {
        // A null or empty term hides the panel, which is the state OnEnable's ClearSearch leaves.
        searchResultPanel.SetActive(!string.IsNullOrEmpty(userInputSearch));
        searchResultTxt.text = userInputSearch;
        searchResultPanelLevelsFoundTxt.text = levelsCount + " levels found";
    }

    public void ClearSearch() {
        searchInputField.text = "";
        // In one step this stores the empty term, clears the grid and fetches the first batch.
        SearchBtnClicked();
    }

    void ClearLoadedLevels() {
        loadedLevels.ForEach(Destroy);
        loadedLevels.Clear();
        levelsLoaded = 0;
    }

    void OnRequestError(string error) {
        loadingLevelsTxt.gameObject.SetActive(false);
        errorMsg.SetActive(true);
        errorMsgTxt.text = error;
    }

    void OnRequestSuccess(string success) {
        // The response is only displayed; nothing is kept for a return from a level.
        SpawnLevelUI(success);
    }
}
