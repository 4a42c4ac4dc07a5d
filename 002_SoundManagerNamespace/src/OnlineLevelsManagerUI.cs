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

    public void OpenOnlineLevels()
    {

    }

    private void Start()
    {
    }
}
