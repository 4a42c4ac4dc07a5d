/*
 * Tests the online level browser, creator pages, play, report, delete and upload flows against a
 * LevelServer Server that each test seeds and inspects. xUnit builds a new instance per test and
 * disposes it afterwards, so every test gets its own server holding Ann and Bob. Menu points the
 * client at that server and can sign Ann in, and Open opens the browser panel and waits for its
 * first batch. Replies arrive asynchronously, so checks on them go through Wait, which fails the
 * test when Await gives up.
 */
using System;
using System.Linq;
using LevelServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static AccountScene;
using static CustomLevelManager;
using Object = UnityEngine.Object;

public class OnlineTests : IDisposable
{
    /// <summary>
    /// Ann is account 0 and Bob account 1; Bob's picture 2 is the one listings show as the Nurse
    /// sprite.
    /// </summary>
    readonly Server server = new Server(0, new Account("Ann", "ann@example.com", "secret1"), new Account("Bob", "bob@example.com", "secret2") { ProfilePicture = 2 });

    public void Dispose() => server.Dispose();

    /// <summary>Levels 1 to count: every fourth Ann's, every fifth a "Hill", level 3 the most played.</summary>
    void Seed(int count)
    {
        for (int i = 1; i <= count; i++)
        {
            // The settings row follows the upload order: player country, enemy country, start
            // money, difficulty, seven unit switches, map type, length and weather, so here enemy
            // 2, money 500, difficulty 4 and map 3. With 12 levels Ann owns 4, 8 and 12 and the
            // Hills are 5 and 10.
            server.Levels.Add(new OnlineLevel { Id = i, Creator = server.Accounts[i % 4 == 0 ? 0 : 1], Name = (i % 5 == 0 ? "Hill " : "Field ") + i, Settings = "1,2,500,4,1,1,1,1,0,0,0,3,2,1".Split(','), Views = i == 3 ? 50 : 0 });
        }
    }

    /// <summary>The main menu of a new start, Ann signed in unless not.</summary>
    OnlineLevelsManagerUI Menu(bool signIn = true)
    {
        World.Reset();
        Scenes.Register();
        PlayerPrefs.SetInt("DoingBuild", 1);
        (User.CurrentUser, Utilities.userSignedIn, Utilities.TorsaNiaDatabaseLink, OnlineLevelsManagerUI.returnedFromLevel) = (null, false, server.Address, false);
        SceneManager.LoadScene(0);
        if (signIn)
        {
            AccountTests.SignIn(UserAccountManager.instance);
            Assert.True(AccountTests.SignedIn());
        }
        return Object.FindObjectOfType<OnlineLevelsManagerUI>();
    }

    static OnlineLevelsPanelUI Open(OnlineLevelsManagerUI manager)
    {
        manager.OpenOnlineLevels();
        var panel = manager.onlineLevelsMain.GetComponent<OnlineLevelsPanelUI>();
        Wait(() => panel.loadedLevels.Count > 0);
        return panel;
    }

    static void Wait(Func<bool> condition) => Assert.True(Await(condition));

    static OnlineLevelListingUI[] Listings(OnlineLevelsPanelUI panel) => panel.loadedLevels.Select(l => l.GetComponent<OnlineLevelListingUI>()).ToArray();

    static void SortByPlays(OnlineLevelsPanelUI panel)
    {
        // Value 2 orders by plays; level 3, the only one with 50 views, coming first shows that
        // the new order has arrived.
        panel.sortDropDownMenu.value = 2;
        panel.DropDownBtnClicked();
        Wait(() => Listings(panel).FirstOrDefault()?.LevelName == "Field 3");
    }

    /// <summary>
    /// Signed out, opening shows the not-signed-in window instead of the panel. Signed in, the
    /// first batch is 10 of 12, newest first, with the indicator at 10/12; loading more reaches 12
    /// and hides the button.
    /// </summary>
    [Fact]
    public void BrowsingListsTheLevelsInBatchesInTheChosenOrder()
    {
        Seed(12);
        var manager = Menu(signIn: false);
        manager.OpenOnlineLevels();
        Assert.True(manager.notSignedInWindow.activeSelf && !manager.onlineLevelsMain.activeSelf);

        var panel = Open(Menu());
        Assert.Equal(("Field 12", "Loaded 10 of 12", 10f / 12), (Listings(panel)[0].LevelName, panel.loadedLevelsTxt.text, panel.levelsLoadedIndicatorImg.fillAmount));
        panel.LoadLevelsBtnClicked();
        Wait(() => panel.loadedLevels.Count == 12);
        Assert.False(panel.loadLevelsBtn.activeSelf);
        SortByPlays(panel);

        // An unknown token makes the next load fail with the Not signed in error shown.
        Utilities.userIdToken = "expired";
        panel.LoadLevelsBtnClicked();
        Wait(() => panel.errorMsgTxt.text == "Not signed in" && panel.errorMsg.activeSelf);
    }

    /// <summary>
    /// The lower-case search still matches Hill 5 and Hill 10, highest id first; clearing restores
    /// the first batch of 10 and closes the result panel.
    /// </summary>
    [Fact]
    public void SearchListsOnlyMatchingLevelsUntilCleared()
    {
        Seed(12);
        var panel = Open(Menu());
        panel.searchInputField.text = "hill";
        panel.SearchBtnClicked();
        Wait(() => panel.searchResultPanel.activeSelf);
        Assert.Equal(new[] { "Hill 10", "Hill 5" }, Listings(panel).Select(l => l.LevelName));
        Assert.Equal("2 levels found", panel.searchResultPanelLevelsFoundTxt.text);
        panel.ClearSearch();
        Wait(() => panel.loadedLevels.Count == 10 && !panel.searchResultPanel.activeSelf);
    }

    /// <summary>
    /// With four levels, listing 1 is Bob's Field 3. Each favourite click changes the icon and the
    /// local FavoritedLevelID entry at once, while the server's count, on server.Levels[2] since
    /// levels are added in id order, is waited for.
    /// </summary>
    [Fact]
    public void ListingsShowTheLevelFavouriteItAndOpenTheCreatorPageAndThePopup()
    {
        Seed(4);
        var manager = Open(Menu()).onlineLevelsManagerUI;
        var listing = Listings(manager.onlineLevelsMain.GetComponent<OnlineLevelsPanelUI>())[1];
        Assert.Equal(("Field 3", "50", "Bob", "Map3", "Nurse"), (listing.levelNameTxt.text, listing.levelViewsTxt.text, listing.levelCreatorUsernameTxt.text,
            listing.levelImg.sprite.name, listing.levelCreatorProfilePictureImg.sprite.name));
        foreach (bool favourite in new[] { true, false })
        {
            listing.AddRemoveLevelToUserFavoritesBtnClicked();
            Assert.Equal(favourite ? "favoriteSelected" : "favoriteDefault", listing.favoriteIconImg.sprite.name);
            Assert.Equal(favourite, PlayerPrefsArray.GetStringArray("FavoritedLevelID").Contains("OnlineLevelID_3"));
            Wait(() => server.Levels[2].Favourites.Count == (favourite ? 1 : 0));
        }

        // Bob's page lists his levels 1 to 3 with 50 plays in total; back again, the header button
        // opens Ann's page with her one level.
        listing.UserBtnClicked();
        var page = manager.onlineLevelsUser.GetComponent<OnlineLevelsUserPageUI>();
        Wait(() => page.loadedLevels.Count == 3);
        Assert.Equal(("Bob", "3", "50"), (page.clickedUsernameTxt.text, page.clickedUserLevelsCreatedTxt.text, page.clickedUserLevelsTotalPlaysTxt.text));
        // The header's account button opens the signed-in user's own page.
        page.BackBtnClicked();
        Object.FindObjectOfType<OnlineLevelsHeaderSignedInAccountUI>().SignedInAccountBtnClicked();
        Wait(() => page.clickedUsernameTxt.text == "Ann" && page.loadedLevels.Count == 1);
        Assert.Equal("Field 4", page.loadedLevels[0].GetComponent<OnlineLevelListingUI>().LevelName);

        // The popup reads the enemy flag, money, map and difficulty from the settings row; delete
        // stays hidden as the level is Bob's.
        listing.LevelBtnClicked();
        var popup = manager.onlineLevelsPopupPanel.GetComponent<LevelPopupUI>();
        Assert.Equal(("Flag2", "500", "3", "4", "Level Views: 50"), (popup.enemyCountryImg.sprite.name, popup.levelStartMoneyTxt.text, popup.levelMapTypeTxt.text,
            popup.levelDifficultyTxt.text, popup.levelTotalViewsTxt.text));
        Assert.False(popup.buttonDeleteLevel.activeSelf);
    }

    /// <summary>
    /// Plays a listing through its popup, waits for the loading screen and index 1, then runs one
    /// frame so the level starts; the pause menu is found while inactive and activated so its
    /// handlers can be called.
    /// </summary>
    static PauseMenuOnlineCreativeUI Play(OnlineLevelListingUI listing)
    {
        listing.LevelBtnClicked();
        var popup = Object.FindObjectOfType<LevelPopupUI>();
        popup.PlayBtnClicked();
        Wait(() => popup.loadingScreen.gameObject.activeSelf);
        Wait(() => SceneManager.GetActiveScene().buildIndex == 1);
        Assert.True(OnlineCreativeMode.instance.isPlayingCreativeMode);
        // The level is played at once with the row's start money.
        EngineLoop.Frame();
        Assert.True(Object.FindObjectOfType<CustomLevelManager>().levelStarted);
        Assert.Equal("Funds: 500", Object.FindObjectOfType<MoneyManager>().fundsText.text);
        var pause = Object.FindObjectOfType<PauseMenuOnlineCreativeUI>(true);
        pause.gameObject.SetActive(true);
        return pause;
    }

    /// <summary>
    /// Seed 3, sorted by plays and searched for 2, leaves Field 2, server.Levels[1], whose views go
    /// from 0 to 1. After the like, favourite and exit, the browser returns with the same search,
    /// sort and 120 scroll offset, and its single listing shows both.
    /// </summary>
    [Fact]
    public void PlayingALevelCountsItsViewAndComesBackToTheBrowserAsLeft()
    {
        Seed(3);
        var panel = Open(Menu());
        SortByPlays(panel);
        panel.searchInputField.text = "2";
        panel.SearchBtnClicked();
        Wait(() => panel.searchResultPanel.activeSelf);
        panel.levelsGrid.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 120f);
        var pause = Play(Listings(panel)[0]);
        Assert.Equal(("Field 2", "Level Views: 1", "Flag1"), (pause.levelNameTxt.text, pause.levelTotalViewsTxt.text, pause.playerCountryImg.sprite.name));
        pause.LikeLevelBtnClicked();
        pause.AddToFavoriteBtnClicked();
        Wait(() => pause.levelTotalLikesTxt.text == "Level Likes: 1" && server.Levels[1].Favourites.Count == 1);

        Object.FindObjectOfType<GameManager>().ExitOnlineCreativeGame();
        EngineLoop.Frame();
        panel = Object.FindObjectOfType<OnlineLevelsPanelUI>();
        Assert.Equal(("2", 2, 120f), (panel.searchInputField.text, panel.sortDropDownMenu.value, panel.levelsGrid.GetComponent<RectTransform>().anchoredPosition.y));
        var listing = Listings(panel).Single();
        Assert.Equal(("1", "favoriteSelected"), (listing.levelLikesTxt.text, listing.favoriteIconImg.sprite.name));

        // Restarted, and liked again where the local list of likes is lost, the level keeps one like.
        Play(listing);
        Object.FindObjectOfType<GameManager>().RestartButtonClicked();
        Assert.True(OnlineCreativeMode.instance.isPlayingCreativeMode);
        // Without LikedLevelID the client no longer knows of the first like; the test waits for
        // the third Edit_Profile.php request before checking that the server still holds one like.
        PlayerPrefs.DeleteKey("LikedLevelID");
        Object.FindObjectOfType<PauseMenuOnlineCreativeUI>(true).gameObject.SetActive(true);
        Object.FindObjectOfType<PauseMenuOnlineCreativeUI>().LikeLevelBtnClicked();
        Wait(() => server.Received.Count(e => e == "Edit_Profile.php") == 3);
        Assert.Single(server.Levels[1].Likes);

        // Signed out, a like opens the not-signed-in popup's menu instead.
        Utilities.userSignedIn = false;
        Object.FindObjectOfType<PauseMenuOnlineCreativeUI>().LikeLevelBtnClicked();
        Assert.True(Object.FindObjectOfType<NotSignedInPopup>().notSignedInPopup.activeSelf);
    }

    /// <summary>
    /// Listing 0 is Ann's Field 4, so the signed-in creator sees delete, and deleting leaves three
    /// levels on both sides. The next listing 0 is id 3, renamed with quote marks and now
    /// server.Levels[2]; its report is stored once, and with the server disposed a second report
    /// shows the internet error.
    /// </summary>
    [Fact]
    public void ReportsAreSentAndCreatorsDeleteTheirLevels()
    {
        Seed(4);
        server.Levels[2].Name = "\"Field\" 3";
        var panel = Open(Menu());
        var popup = panel.onlineLevelsManagerUI.onlineLevelsPopupPanel.GetComponent<LevelPopupUI>();
        Listings(panel)[0].LevelBtnClicked();
        Assert.True(popup.buttonDeleteLevel.activeSelf);
        popup.DeleteBtnClicked();
        Wait(() => panel.loadedLevels.Count == 3 && popup.panelDeleteLevel.activeSelf && server.Levels.Count == 3);

        popup.gameObject.SetActive(false);
        Listings(panel)[0].LevelBtnClicked();
        popup.ReportBtnClicked();
        var report = popup.panelReport.GetComponent<ReportLevelUI>();
        report.ReportBtnClicked();
        Wait(() => report.panelReportedLevel.activeSelf);
        Assert.Single(server.Levels[2].Reports);
        server.Dispose();
        report.ReportBtnClicked();
        Wait(() => report.internetError.activeSelf);
    }

    [Fact]
    public void UploadGoesThroughItsStepsAndWaitsBeforeTheNext()
    {
        (levelPlayerCountry, levelEnemyCountry, levelStartMoney, levelDifficulty, levelMapType, levelLength, levelWeather) = (3, 4, 750, 2, 5, 1, 2);
        // The unit switches sit between difficulty and map type in the uploaded row, giving the
        // expected 3,4,750,2,1,1,1,0,0,0,1,5,1,2.
        unitsAndFireSupportInclude = new[] { 1, 1, 1, 0, 0, 0, 1 };
        Menu(signIn: false);
        var upload = Object.FindObjectOfType<UploadLevelUI>(true);
        upload.gameObject.SetActive(true);
        upload.UploadLevelBtnClicked();
        Assert.True(upload.notSignedInWindow.activeSelf);
        AccountTests.SignIn(UserAccountManager.instance);
        Assert.True(AccountTests.SignedIn());
        // The link points at a server disposed when the using block ends, so the upload shows the
        // no-internet popup.
        using (var down = new Server(0))
        {
            Utilities.TorsaNiaDatabaseLink = down.Address;
        }
        upload.UploadLevelBtnClicked();
        Wait(() => upload.uploadLevelNoInternetErrorPopup.activeSelf);
        Utilities.TorsaNiaDatabaseLink = server.Address;

        // A name of one space is rejected with an error; the 11-character name leaves 19 of 30
        // characters and is stored and shown masked as ****ty Hill.
        upload.levelNameInputField.text = " ";
        upload.EnterLevelNamePopupNextBtnClicked();
        Assert.NotEqual("", upload.levelNameInputFieldErrorTxt.text);
        upload.levelNameInputField.text = "Shitty Hill";
        upload.SetCharactersLeftText();
        Assert.Equal("19", upload.levelNameCharactersLeftTxt.text);
        upload.EnterLevelNamePopupNextBtnClicked();
        upload.levelDescriptionInputField.text = "Hold it";
        upload.EnterLevelDescriptionNextBtnClicked();
        Assert.Equal(("****ty Hill", "750", "Flag3"), (upload.finalLevelNameTxt.text, upload.textLevelMoney.text, upload.imageLevelCountryPlayer.sprite.name));
        upload.UploadLevelBtnClicked();
        Wait(() => upload.uploadLevelSuccessPopup.activeSelf);
        var level = server.Levels.Single();
        Assert.Equal(("****ty Hill", "3,4,750,2,1,1,1,0,0,0,1,5,1,2"), (level.Name, string.Join(",", level.Settings)));
        // An immediate second upload shows WaitBeforeNextUpload.
        upload.UploadLevelBtnClicked();
        Assert.True(upload.WaitBeforeNextUpload.activeSelf);
    }

    /// <summary>
    /// Loads build index 1 directly; the rating is stored under the key for Level 1, and once
    /// rated, showing again gives the background without the rating panel.
    /// </summary>
    [Fact]
    public void FeedbackIsStoredAndARatedLevelShowsTheMessage()
    {
        World.Reset();
        Scenes.Register();
        SceneManager.LoadScene(1);
        EngineLoop.Frame();
        var feedback = Object.FindObjectOfType<UserFeedbackRating>();
        feedback.Show();
        Assert.True(feedback.feedbackRatingPanel.activeSelf && !feedback.ratedMessagePanel.activeSelf);
        feedback.ProvideFeedback("Hard");
        Assert.Equal("Hard", PlayerPrefs.GetString("DifficultyRatingLevel 1"));
        Assert.True(feedback.ratedMessagePanel.activeSelf && feedback.GetComponent<AudioSource>().isPlaying);
        feedback.Hide();
        Assert.False(feedback.rateLevelDifficultyPanelBackground.activeSelf);
        feedback.Show();
        Assert.True(feedback.rateLevelDifficultyPanelBackground.activeSelf && !feedback.feedbackRatingPanel.activeSelf);
    }
}
