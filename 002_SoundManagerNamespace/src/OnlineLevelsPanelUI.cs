using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Networking;

/// <summary>
/// Panel that lists shared online levels in batches, with sorting, search, a search result panel
/// and an error message.
/// </summary>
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

    /// <summary>
    /// Public so the spawned level entries can also be assigned or inspected in the Inspector.
    /// </summary>
    public List<GameObject> loadedLevels;

    int dropDownItemSelected;

    /// <summary>
    /// Kept as separate counters so the loaded count can be shown against the total count.
    /// </summary>
    int levelsLoaded, levelsCount;
    string userInputSearch;

    RectTransform levelsGridRectTransform;
    RectTransform searchResultPanelRectTransform;
    /// <summary>
    /// Holds the previous scroll value so ScrollRectScrollingUp can compare the new value against
    /// it.
    /// </summary>
    float scrollRectLastValue;

    /// <summary>
    /// Hidden from the Inspector, so it has to be assigned from code before this panel uses it.
    /// </summary>
    [HideInInspector] public OnlineLevelsManagerUI onlineLevelsManagerUI;

    void Awake() {
        
    }

    void LoadLevels() {
        
    }

    void SpawnLevelUI(string _levelsData) {

    }

    void OnEnable() {
        
    }

    void OnDisable() {
        
    }

    public void LoadLevelsBtnClicked() {
        
    }

    public void DropDownBtnClicked() {
        
    }

    public void SearchBtnClicked() {
        
    }

    public void BackBtnClicked() {
        
    }

    bool ScrollRectScrollingUp(float value) {
        
        return default;
    }

    public void ShowHideSearchResultPanel() {
        
    }

    public void ClearSearch() {
        
    }

    void ClearLoadedLevels() {
        
    }
    
    void OnRequestError(string error) {
        
    }
    
    void OnRequestSuccess(string success) {
        
    }
}
