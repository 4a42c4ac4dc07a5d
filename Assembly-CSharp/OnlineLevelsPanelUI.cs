/*
 * Lists online levels in a grid with search, sort and a load-more button, and restores that view
 * on return from a level. Each fetch runs OnlineLevelsManagerUI.FetchLevels as a coroutine, with
 * OnRequestError and OnRequestSuccess passed as its callbacks. A success rebuilds the whole grid
 * from the response string through SpawnLevels. levelsLoaded sizes the next request and drops to
 * zero whenever the search or sort changes. The last response, with its search and sort, is kept
 * in static fields and read back in OnEnable.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Networking;

public class OnlineLevelsPanelUI : MonoBehaviour {
    public Image signedInAccountBtnImg;
    public TextMeshProUGUI signedInAccountUserNameTxt;
    public GameObject levelPrefabUI;
    public GameObject levelsGrid;
    public TMP_Dropdown sortDropDownMenu;
    public TMP_InputField searchInputField;
    public GameObject searchResultPanel;
    public GameObject loadLevelsBtn;
    public TextMeshProUGUI searchResultTxt, searchResultPanelLevelsFoundTxt;
    public GameObject errorMsg;
    public TextMeshProUGUI errorMsgTxt;
    public TextMeshProUGUI loadingLevelsTxt, loadedLevelsTxt;
    public Image levelsLoadedIndicatorImg;

    public List<GameObject> loadedLevels;

    int dropDownItemSelected;

    int levelsLoaded, levelsCount;
    string userInputSearch;

    RectTransform levelsGridRectTransform;
    RectTransform searchResultPanelRectTransform;
    float scrollRectLastValue;

    [HideInInspector] public OnlineLevelsManagerUI onlineLevelsManagerUI;

    void Awake() {
        levelsGridRectTransform = levelsGrid.GetComponent<RectTransform>();
    }

    /// <summary>
    /// Asks for one batch more than is loaded.
    /// </summary>
    void LoadLevels() {
        loadingLevelsTxt.gameObject.SetActive(true);
        // The count asked for is what is shown plus a batch; for example, with 20 loaded and a
        // batch of 10 the request is for 30. The 0 argument is where the user page passes the
        // clicked user's ID.
        StartCoroutine(onlineLevelsManagerUI.FetchLevels(this, userInputSearch, dropDownItemSelected, levelsLoaded + OnlineLevelsManagerUI.LevelsPerBatch, 0, OnRequestError, OnRequestSuccess));
    }

    void SpawnLevelUI(string _levelsData) {
        loadingLevelsTxt.gameObject.SetActive(false);
        errorMsg.SetActive(false);
        // Each request covers the whole range from the first level, so the grid is rebuilt rather
        // than appended to.
        ClearLoadedLevels();
        levelsCount = onlineLevelsManagerUI.SpawnLevels(_levelsData, levelPrefabUI, levelsGrid, loadedLevels, loadedLevelsTxt, levelsLoadedIndicatorImg, loadLevelsBtn);
        // Taken from the objects actually spawned, not from levelsCount, so the next load extends
        // from what is on screen.
        levelsLoaded = loadedLevels.Count;
        ShowHideSearchResultPanel();
    }

    /// <summary>
    /// Back from a level, the levels, search, sort and scroll are as they were left.
    /// </summary>
    void OnEnable() {
        if (OnlineLevelsManagerUI.returnedFromLevel) {
            // Both the field and userInputSearch are restored, so the search panel and later
            // requests use the same term.
            searchInputField.text = userInputSearch = OnlineLevelsManagerUI.returnedFromLevelSearch;
            sortDropDownMenu.value = dropDownItemSelected = OnlineLevelsManagerUI.returnedFromLevelDropDownItemSelected;
            SpawnLevelUI(OnlineLevelsManagerUI.returnedFromLevelLoadedLevelsData);
            // Set after SpawnLevelUI so the saved offset applies to the rebuilt grid.
            levelsGridRectTransform.anchoredPosition = new Vector2(0f, OnlineLevelsManagerUI.returnedFromLevelLevelsGridScrollRectPos);
            // Cleared so later openings fetch fresh levels instead of replaying the saved
            // response.
            OnlineLevelsManagerUI.returnedFromLevel = false;
            return;
        }
        ClearLoadedLevels();
        LoadLevels();
    }

    void OnDisable() {
        
    }

    public void LoadLevelsBtnClicked() {
        LoadLevels();
    }

    public void DropDownBtnClicked() {
        dropDownItemSelected = sortDropDownMenu.value;
        // With levelsLoaded reset to zero, the request asks only for the first batch under the new
        // sort.
        ClearLoadedLevels();
        LoadLevels();
    }

    public void SearchBtnClicked() {
        userInputSearch = searchInputField.text;
        ClearLoadedLevels();
        LoadLevels();
    }

    public void BackBtnClicked() {
        onlineLevelsManagerUI.onlineLevelsMenuUI.SetActive(false);
        gameObject.SetActive(false);
        onlineLevelsManagerUI.selectCreativeGamemodeMenuUI.SetActive(true);
    }

    bool ScrollRectScrollingUp(float value) {
        
        return default;
    }

    /// <summary>
    /// Shown while a search is on, with the number of levels found.
    /// </summary>
    public void ShowHideSearchResultPanel() {
        // A null or empty term hides the panel; levelsCount is the value from the last SpawnLevels
        // call.
        searchResultPanel.SetActive(!string.IsNullOrEmpty(userInputSearch));
        searchResultTxt.text = userInputSearch;
        searchResultPanelLevelsFoundTxt.text = levelsCount + " levels found";
    }

    public void ClearSearch() {
        searchInputField.text = "";
        // Goes through SearchBtnClicked so the empty term is stored, the grid is cleared and the
        // first batch is fetched again.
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
    
    /// <summary>
    /// The levels loaded last, with their search and sort, are what a level played from here comes
    /// back to.
    /// </summary>
    void OnRequestSuccess(string success) {
        OnlineLevelsManagerUI.returnedFromLevelLoadedLevelsData = success;
        OnlineLevelsManagerUI.returnedFromLevelSearch = userInputSearch;
        OnlineLevelsManagerUI.returnedFromLevelDropDownItemSelected = dropDownItemSelected;
        SpawnLevelUI(success);
    }
}
