/*
 * Tests the main menu scene through its public handlers and PlayerPrefs. Each test starts with
 * OpenMenu, which resets the world, stores the given preference pairs and loads build index 0. It
 * then checks scene objects, stored preferences, the active scene or recorded analytics events.
 * Several tests open the menu again with other stored values to check a second start.
 */
using System.Linq;
using TMPro;
using Unity.Services.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// DoingBuild is written as 1 before the caller's pairs, so a pair such as ("DoingBuild", 0)
    /// overrides it; the MenuScript is looked up only after 0.05 of running.
    /// </summary>
    internal static MenuScript OpenMenu(params (string key, int value)[] stored)
    {
        World.Reset();
        Scenes.Register();
        PlayerPrefs.SetInt("DoingBuild", 1);
        foreach (var (key, value) in stored)
        {
            PlayerPrefs.SetInt(key, value);
        }
        SceneManager.LoadScene(0);
        World.Run(0.05f);
        return Object.FindObjectOfType<MenuScript>();
    }

    /// <summary>
    /// GameObject.Find skips inactive objects, so Shown is false for hidden and for absent objects
    /// alike.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Throws when the object is not shown, so it is used only on names expected to be visible.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;

    /// <summary>
    /// Unlock value 2048 and language 1 give no locked nation button, the listed default keys, the
    /// Cyrillic label, an Off sound button and only the Map backdrop named by BattlefieldMap; a
    /// start with DoingBuild 0 and unlock value 4 goes to GDPR instead.
    /// </summary>
    [Fact]
    public void OpeningTheMenuShowsTheStoredState()
    {
        var menu = OpenMenu(("NationsUnlocked", 2048), ("Language", 1));

        Assert.All(Scenes.Nations, n => Assert.False(Shown(n + "CampaignButtonLocked")));
        Assert.All(new[] { "UserCreatedLevels", "ExitingCreativeMode", "AutoSave", "Sound", "Music" }, k => Assert.True(PlayerPrefs.HasKey(k)));
        Assert.True(Shown("RussianCyrillic") && !Shown("RussianLatin"));
        Assert.Equal("Off", menu.soundButtonImg.sprite.name);
        var backdrops = Enumerable.Range(0, 9).Where(i => Shown("Map" + i));
        Assert.Equal(new[] { PlayerPrefs.GetInt("BattlefieldMap") }, backdrops);
        World.Run(0.1f);
        var units = Object.FindObjectsOfType<Transform>().Select(t => t.name).ToList();
        // One burst of eleven of each side's four infantry types.
        Assert.Equal((44, 44), (units.Count(n => n.StartsWith("Allied") && n.EndsWith("(Clone)")), units.Count(n => n.StartsWith("Enemy") && n.EndsWith("(Clone)"))));
        Assert.True(AudioManager.instance.music[0].isPlaying);

        OpenMenu(("NationsUnlocked", 4), ("DoingBuild", 0));
        Assert.Equal("GDPR", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Level 4 from selection 5 stores character 4, clears UserCreatedLevels and CampaignSelection,
    /// sets AutoSave and loads index 1; a scene button plays the tap sound and loads the index it
    /// is given.
    /// </summary>
    [Fact]
    public void CampaignAndSceneButtonsLoadTheirScenes()
    {
        var menu = OpenMenu(("CampaignSelection", 5));
        menu.LevelButtonClicked(4);
        Assert.Equal((4, 0, 0, 1, 1), (PlayerPrefs.GetInt("BattlefieldCharacter"), PlayerPrefs.GetInt("UserCreatedLevels"), PlayerPrefs.GetInt("CampaignSelection"),
            PlayerPrefs.GetInt("AutoSave"), SceneManager.GetActiveScene().buildIndex));

        menu = OpenMenu();
        var tap = AudioManager.instance.tapSfx[0];
        menu.ButtonClicked(2);
        Assert.True(tap.isPlaying);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        menu.MainMenuButton();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// From defaults, one sound and one music click leave full volumes and store 1 for both; the
    /// second music click mutes the BackgroundMusic source.
    /// </summary>
    [Fact]
    public void SoundAndMusicTogglesAreStoredAndRestored()
    {
        var menu = OpenMenu();
        var music = GameObject.FindGameObjectWithTag("BackgroundMusic");
        menu.SoundButtonClicked();
        menu.MusicButtonClicked();
        Assert.Equal(1f, GameObject.FindGameObjectWithTag("UI").GetComponent<AudioSource>().volume);
        Assert.Equal((1, 1f), (PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetFloat("MusicVolume")));
        menu.MusicButtonClicked();
        Assert.Equal(0f, music.GetComponent<AudioSource>().volume);

        // With DoingBuild 0 the music click is checked on AudioManager's first track; DoingBuild
        // goes back to 1 before the reload.
        PlayerPrefs.SetInt("DoingBuild", 0);
        menu.MusicButtonClicked();
        Assert.Equal(1f, AudioManager.instance.music[0].volume);
        PlayerPrefs.SetInt("DoingBuild", 1);

        // A direct reload shows both toggles On and keeps the single BackgroundMusic object found
        // before it.
        SceneManager.LoadScene(0);
        World.Run(0.05f);
        menu = Object.FindObjectOfType<MenuScript>();
        Assert.Equal(("On", "On"), (menu.soundButtonImg.sprite.name, menu.musicButtonImg.sprite.name));
        Assert.Same(music, GameObject.FindGameObjectsWithTag("BackgroundMusic").Single());
    }

    [Fact]
    public void LanguageChoiceIsStoredAndShown()
    {
        var menu = OpenMenu(("Language", 1));
        Assert.Equal("Voyna", Text("Title"));
        Assert.True(Shown("LanguageCyrillic") && !Shown("LanguageLatin"));
        Assert.Equal("RussianFlag", GameObject.Find("LanguageFlag").GetComponent<Image>().sprite.name);

        // From language 1, LanguageSelectionClick(1) stores 0 and switches to the Latin label.
        menu.LanguageSelectionClick(1);
        Assert.Equal(0, PlayerPrefs.GetInt("Language"));
        Assert.True(Shown("RussianLatin") && !Shown("RussianCyrillic"));
        OpenMenu(("Language", 0));
        Assert.Equal("War", Text("Title"));
        Assert.True(Shown("LanguageLatin"));
    }

    /// <summary>
    /// Creative choices are stored with UserCreatedLevels 1 before index 1 opens;
    /// ExitingCreativeMode 1 also lands there, and both link handlers record the address they open.
    /// </summary>
    [Fact]
    public void CreativeSetupOpensAUserLevelAndLinksOpen()
    {
        var menu = OpenMenu();
        menu.CreativeSelectPlayerCountry(2);
        menu.CreativeSelectEnemyCountry(3);
        menu.CreativeSelectMapType(4);
        menu.CreativeOpenScene();
        Assert.Equal((2, 3, 4, 1), (PlayerPrefs.GetInt("BattlefieldCharacter"), PlayerPrefs.GetInt("BattlefieldEnemy"), PlayerPrefs.GetInt("BattlefieldMap"), PlayerPrefs.GetInt("UserCreatedLevels")));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        OpenMenu(("ExitingCreativeMode", 1));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        menu = OpenMenu();
        menu.ClickSocialMedia("https://example.org/page");
        Assert.Equal("https://example.org/page", Application.LastOpenedUrl);
        menu.OpenLinkWarlordsConquest();
        Assert.StartsWith("https://play.google.com/", Application.LastOpenedUrl);
    }

    /// <summary>
    /// Seven completed levels fill the bars five at a time in order, giving 5 / 5 and 2 / 5. With
    /// two completed, Level1 to Level3 are playable, the completed two plus the next, and Level5
    /// shows Locked.
    /// </summary>
    [Fact]
    public void CampaignProgressShowsCompletedAndPlayableLevels()
    {
        OpenMenu((GameManager.TOTAL_LEVELS_COMPLETED_STR_KEY, 7));
        Assert.Equal(("5 / 5", "2 / 5", "0 / 5", "0 / 5"), (Text("britishProgress"), Text("germanProgress"), Text("frenchProgress"), Text("whiteArmyProgress")));

        OpenMenu((GameManager.TOTAL_LEVELS_COMPLETED_STR_KEY, 2));
        var buttons = Enumerable.Range(1, 5).Select(i => GameObject.Find("Level" + i).GetComponent<Button>()).ToArray();
        Assert.Equal(new[] { true, true, true, false, false }, buttons.Select(b => b.interactable));
        Assert.Equal("Locked", buttons[4].image.sprite.name);
        Assert.Equal("2", Text("LevelsCompleted"));
        Object.FindObjectOfType<LevelUnlockedChecker>().GoToSelectCampaignMenuClicked();
        Assert.False(Shown("LevelSelect"));
    }

    /// <summary>
    /// Before any choice an event is not recorded and only GiveConsent is offered; after consent
    /// only the creative event is kept, DenyConsent drops the next one, and RequestDataDeletion
    /// removes IsConsentGiven. Reloading GDPR keeps the one AnalyticsManager.
    /// </summary>
    [Fact]
    public void ConsentIsAskedStoredAndHonoured()
    {
        OpenMenu(("DoingBuild", 0));
        World.Run(0.05f);
        var analytics = AnalyticsManager.Instance;
        analytics.RequestDataDeletion();
        analytics.CampaignLevelLoadedEvent();
        Assert.True(Shown("ConsentPopup") && Shown("GiveConsent") && !Shown("DenyConsent"));

        Object.FindObjectOfType<AnalyticsUI>().GiveConsentClicked();
        analytics.CreativeLevelLoadedEvent();
        Assert.True(analytics.IsConsentGiven());
        Assert.False(Shown("ConsentPopup") || Shown("GiveConsent"));
        Assert.Equal(new[] { "creativeLevelLoaded" }, AnalyticsService.Instance.RecordedEvents);

        analytics.DenyConsent();
        analytics.SurvivalCreativeLevelLoadedEvent();
        Assert.Single(AnalyticsService.Instance.RecordedEvents);
        analytics.GiveConsent();
        analytics.RequestDataDeletion();
        Assert.False(PlayerPrefs.HasKey("IsConsentGiven"));

        SceneManager.LoadScene("GDPR");
        World.Run(0.05f);
        Assert.Same(analytics, Object.FindObjectsOfType<AnalyticsManager>().Single());
    }

    /// <summary>
    /// Map 12 is outside backdrops 0 to 8, so none shows, and unknown language 5 falls back to the
    /// Latin label.
    /// </summary>
    [Fact]
    public void OutOfRangeMapAndUnknownLanguageFallBack()
    {
        OpenMenu(("UserCreatedLevels", 1), ("BattlefieldMap", 12), ("Language", 5));
        Assert.DoesNotContain(Enumerable.Range(0, 9), i => Shown("Map" + i));
        Assert.True(Shown("RussianLatin") && !Shown("RussianCyrillic"));
        Object.FindObjectOfType<MenuScript>().UnityAnalyticsTrackerButtonClick(3);
        Assert.Equal(3, PlayerPrefs.GetInt("unityAnalyticTrackerSceneName"));
    }
}
