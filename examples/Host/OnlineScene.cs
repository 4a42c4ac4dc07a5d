// The host's part of the online levels: in the main menu the browser (manager, levels panel,
// creator page, listing prefab, level popup with its report window and loading screen) and the
// upload steps; in a level the online pause menu with its report window, the not-signed-in popup it
// looks up and the difficulty rating; wired as the Inspector would wire them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static AccountScene;
using static Scenes;

public static class OnlineScene
{
    static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => Sprite(name + i)).ToArray();

    static Sprite[] ProfilePictureSprites => ProfilePictures.Select(Sprite).ToArray();

    public static OnlineLevelsManagerUI Build()
    {
        var listing = Prefab(Window<OnlineLevelListingUI>("Level Listing").gameObject);
        var panel = Window<OnlineLevelsPanelUI>("Online Levels Main");
        var page = Window<OnlineLevelsUserPageUI>("Online Levels User");
        (panel.levelPrefabUI, panel.loadedLevels, page.levelPrefabUI, page.loadedLevels) = (listing, new List<GameObject>(), listing, new List<GameObject>());
        panel.levelsGrid.SetActive(true);
        page.levelsGrid.SetActive(true);

        var loading = Window<LoadingScreen>("Online Loading Screen");
        loading.loadingScreen = loading.gameObject;
        var popup = Window<LevelPopupUI>("Level Popup");
        (popup.countryFlags, popup.onlineLevelsPanelUI, popup.loadingScreen) = (Sprites("Flag", 10), panel, loading);
        var report = Window<ReportLevelUI>("Report Level");
        (report.levelPopupUI, popup.panelReport) = (popup, report.gameObject);

        var manager = Window<OnlineLevelsManagerUI>("Online Levels Manager");
        (manager.onlineLevelsMain, manager.onlineLevelsUser, manager.onlineLevelsPopupPanel) = (panel.gameObject, page.gameObject, popup.gameObject);
        (manager.userProfilePictureImgs, manager.levelTerrainImgs) = (ProfilePictureSprites, Sprites("Map", 9));
        manager.gameObject.SetActive(true);
        // The browser's header, with the signed-in account's button.
        var header = Window<OnlineLevelsHeaderSignedInAccountUI>("Online Levels Header");
        (header.onlineLevelsManagerUI, header.transform.parent) = (manager, panel.transform);
        header.gameObject.SetActive(true);

        var upload = Window<UploadLevelUI>("Upload Level");
        upload.countryFlags = Sprites("Flag", 10);
        (upload.levelNameInputField.characterLimit, upload.levelDescriptionInputField.characterLimit) = (30, 200);
        return manager;
    }

    /// <summary>
    /// The level's online pause menu, shown by the level's pause button or at its end.
    /// </summary>
    public static PauseMenuOnlineCreativeUI Pause(Level level)
    {
        var pause = Window<PauseMenuOnlineCreativeUI>("Pause Menu Online Creative");
        (pause.countryFlags, pause.userProfileImgs) = (Sprites("Flag", 10), ProfilePictureSprites);
        pause.panelReportLevel = Window<ReportLevelUI>("Report Level").gameObject;
        level.GameManager.pauseMenuOnlineCreative = level.Line.pauseMenuOnlineCreative = pause.gameObject;
        level.GameManager.backgroundPauseMenuOnlineCreative = Hidden("Pause Menu Online Creative Background");
        Window<NotSignedInPopup>("----TheFunctionStorer----").gameObject.SetActive(true);

        var feedback = Window<UserFeedbackRating>("Difficulty Rating");
        feedback.gameObject.AddComponent<AudioSource>();
        (feedback.feedbackSaveName, feedback.feedbackConfirmationSound) = ("DifficultyRating", AudioClip.Create("Rated", 1f));
        feedback.gameObject.SetActive(true);
        return pause;
    }
}
