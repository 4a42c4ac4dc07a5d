/*
 * Drives the main menu. Awake starts the menu music and, outside user-created levels, rerolls the
 * stored backdrop map, which MainMenuBackgroundFightManager reads later. Start writes defaults for
 * any missing preference keys, then shows the campaign buttons, the Russian label and the sound
 * and music icons from stored values. Nearly all state lives in PlayerPrefs rather than in fields,
 * so the button handlers mostly write keys and load a scene by build index. The next scene and
 * other scripts, such as MoneyManager, pick up those keys.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DigitalRuby.SoundManagerNamespace;
using UnityEngine.Networking;
using TMPro;

public class MenuScript : MonoBehaviour
{
    [SerializeField]
    private GameObject _popupWarlordsConquest;
    private AudioManager audioManager;
    public string inputText;
    private TouchScreenKeyboard keyboard;
    public TMP_InputField inputField;

    //LEVELS
    //LEVELS
    ///////////////////////////////////////

    public GameObject[] mapLengthButtons;

    ///////////////////////////////////////
    //LEVELS
    //LEVELS

    //NATIONS UNLOCKED?
    //NATIONS UNLOCKED?
    ///////////////////////////////////////

    public GameObject GermanCampaignButtonButtonUnlocked;
    /// <summary>
    /// Each nation has an unlocked and a locked button; Start turns one on and the other off, and
    /// any nation its switch does not reach keeps whatever the scene set.
    /// </summary>
    public GameObject GermanCampaignButtonLocked;

    public GameObject FrenchCampaignButtonButtonUnlocked;
    public GameObject FrenchCampaignButtonLocked;

    public GameObject RussianCampaignButtonButtonUnlocked;
    public GameObject RussianCampaignButtonLocked;

    public GameObject OttomanCampaignButtonButtonUnlocked;
    public GameObject OttomanCampaignButtonLocked;

    public GameObject AustriaHungaryCampaignButtonButtonUnlocked;
    public GameObject AustriaHungaryCampaignButtonLocked;

    public GameObject USACampaignButtonUnlocked;
    public GameObject USACampaignButtonLocked;

    public GameObject ItalyCampaignButtonUnlocked;
    public GameObject ItalyCampaignButtonLocked;

    public GameObject RedArmyCampaignButtonUnlocked;
    public GameObject RedArmyCampaignButtonLocked;

    public GameObject WhiteArmyCampaignButtonUnlocked;
    public GameObject WhiteArmyCampaignButtonLocked;


    /// <summary>
    /// These are two versions of the same Russian label, and only one is shown at a time, chosen
    /// from the Language key by Start and LanguageSelectionClick.
    /// </summary>
    public TextMeshProUGUI RussianLatinText;
    public TextMeshProUGUI RussianCryllicText;

    ///////////////////////////////////////
    //NATIONS UNLOCKED?
    //NATIONS UNLOCKED?

    public GameObject[] GDPRadButtons;
    public Image soundButtonImg;
    public Image musicButtonImg;
    /// <summary>
    /// For both buttons, index 0 is shown when the flag is 0 and index 1 when it is 1, so the array
    /// needs at least two sprites.
    /// </summary>
    public Sprite[] soundAndMusicButtonSprites;
    /// <summary>
    /// Found by tag in Awake and used only when DoingBuild is 1, so a tagged music object must
    /// exist then or the volume write fails.
    /// </summary>
    private GameObject backgroundMusic;


    // Survival Mode Stats
    public TMP_InputField[] startAmount;
    public TMP_InputField[] spawnWave;
    public TMP_InputField[] increase;
    /// <summary>
    /// startMoney and moneyPerWave are the two fields that CreativeOpenScene parses when a custom
    /// level opens.
    /// </summary>
    public TMP_InputField startMoney;
    public TMP_InputField moneyPerWave;
    public TMP_InputField totalAmountOfWaves;

    private void Awake()
    {
        // AudioManager.instance must already exist when this Awake runs.
        AudioManager.instance.PlayMusic(0);
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default);

        // 0 - Germany
        if (PlayerPrefs.HasKey("NationsUnlocked") == false)
        {
            // A value of 1 matches the Germany case in Start, so a fresh install shows only the
            // German campaign as unlocked.
            PlayerPrefs.SetInt("NationsUnlocked", 1); 
        }

        backgroundMusic = GameObject.FindGameObjectWithTag("BackgroundMusic");
        audioManager = FindObjectOfType<AudioManager>();

        // The backdrop is only rerolled outside user-created levels; there the map chosen in
        // creative mode is kept.
        if (PlayerPrefs.GetInt("UserCreatedLevels") == 0)
        {
            // The int Range gives 0..98: 20% go to map 6, 10% each to maps 7, 8, 5, 0 and 2, and
            // the last 29 values to map 1.
            int randBG = UnityEngine.Random.Range(0, 99);

            if (randBG < 20)
            {
                PlayerPrefs.SetInt("BattlefieldMap", 6);
                PlayerPrefs.SetString("BattlefieldMapKey", "Nehko");
            }
            else if (randBG < 30)
            {
                PlayerPrefs.SetInt("BattlefieldMap", 7);
                PlayerPrefs.SetString("BattlefieldMapKey", "Smalandahr");
            }
            else if (randBG < 40)
            {
                PlayerPrefs.SetInt("BattlefieldMap", 8);
                PlayerPrefs.SetString("BattlefieldMapKey", "Thallay");
            }
            else if (randBG < 50)
            {
                PlayerPrefs.SetInt("BattlefieldMap", 5);
                PlayerPrefs.SetString("BattlefieldMapKey", "Sektor7");
            }
            else if (randBG < 60)
            {
                PlayerPrefs.SetInt("BattlefieldMap", 0);
                PlayerPrefs.SetString("BattlefieldMapKey", "BerlaunDE");
            }
            else if (randBG < 70)
            {
                PlayerPrefs.SetInt("BattlefieldMap", 2);
                PlayerPrefs.SetString("BattlefieldMapKey", "JiceRU");
            }
            else if (randBG < 99)
            {
                PlayerPrefs.SetInt("BattlefieldMap", 1);
                PlayerPrefs.SetString("BattlefieldMapKey", "AbsenaFR");
            }
        }
    }

    private void Start()
    {
        // GDPR SETUP
        if (PlayerPrefs.GetInt("DoingBuild") == 0)
        {
            // LoadScene only takes effect at the end of this frame, so the rest of Start still
            // runs and writes its defaults; a missing DoingBuild key reads as 0, so a first launch
            // goes here.
            SceneManager.LoadScene("GDPR");
        }        

        ///////////////////////////////////////
        //NATIONS UNLOCKED?
        //NATIONS UNLOCKED?

        switch (PlayerPrefs.GetInt("NationsUnlocked"))
        {
            // Values are matched exactly. Each power of two unlocks one nation and 2048 unlocks
            // all nine; any other value, such as a sum like 3, matches no case and leaves the
            // buttons as the scene set them.
            case 128:
                RedArmyCampaignButtonUnlocked.SetActive(true);
                RedArmyCampaignButtonLocked.SetActive(false);
                break;
            case 256:
                WhiteArmyCampaignButtonUnlocked.SetActive(true);
                WhiteArmyCampaignButtonLocked.SetActive(false);
                break;
            case 1:
                GermanCampaignButtonButtonUnlocked.SetActive(true);
                GermanCampaignButtonLocked.SetActive(false);
                break;
            case 2:
                FrenchCampaignButtonButtonUnlocked.SetActive(true);
                FrenchCampaignButtonLocked.SetActive(false);
                break;
            case 4:
                RussianCampaignButtonButtonUnlocked.SetActive(true);
                RussianCampaignButtonLocked.SetActive(false);
                break;
            case 8:
                OttomanCampaignButtonButtonUnlocked.SetActive(true);
                OttomanCampaignButtonLocked.SetActive(false);
                break;
            case 16:
                AustriaHungaryCampaignButtonButtonUnlocked.SetActive(true);
                AustriaHungaryCampaignButtonLocked.SetActive(false);
                break;
            case 32:
                USACampaignButtonUnlocked.SetActive(true);
                USACampaignButtonLocked.SetActive(false);
                break;
            case 64:
                ItalyCampaignButtonUnlocked.SetActive(true);
                ItalyCampaignButtonLocked.SetActive(false);
                break;


            case 2048:
                ItalyCampaignButtonUnlocked.SetActive(true);
                ItalyCampaignButtonLocked.SetActive(false);
                USACampaignButtonUnlocked.SetActive(true);
                USACampaignButtonLocked.SetActive(false);
                AustriaHungaryCampaignButtonButtonUnlocked.SetActive(true);
                AustriaHungaryCampaignButtonLocked.SetActive(false);
                OttomanCampaignButtonButtonUnlocked.SetActive(true);
                OttomanCampaignButtonLocked.SetActive(false);
                RussianCampaignButtonButtonUnlocked.SetActive(true);
                RussianCampaignButtonLocked.SetActive(false);
                FrenchCampaignButtonButtonUnlocked.SetActive(true);
                FrenchCampaignButtonLocked.SetActive(false);
                GermanCampaignButtonButtonUnlocked.SetActive(true);
                GermanCampaignButtonLocked.SetActive(false);
                RedArmyCampaignButtonUnlocked.SetActive(true);
                RedArmyCampaignButtonLocked.SetActive(false);
                WhiteArmyCampaignButtonUnlocked.SetActive(true);
                WhiteArmyCampaignButtonLocked.SetActive(false);


                break;
        }

        ///////////////////////////////////////
        //NATIONS UNLOCKED?
        //NATIONS UNLOCKED?

        if (PlayerPrefs.HasKey("unityAnalyticTrackerSceneName") == false)
        {
            // This is the default for the build index that UnityAnalyticsTrackerButtonClick stores
            // later.
            PlayerPrefs.SetInt("unityAnalyticTrackerSceneName", 0);
        }

        if (PlayerPrefs.HasKey("UserCreatedLevels") == false)
        {
            // Awake already read this key before this default exists, but a missing key reads as 0
            // there too, so the backdrop is rerolled on first launch.
            PlayerPrefs.SetInt("UserCreatedLevels", 0);
        }

        if (PlayerPrefs.HasKey("ExitingCreativeMode") == false)
        {
            PlayerPrefs.SetInt("ExitingCreativeMode", 0);
        }

        if (PlayerPrefs.HasKey("AutoSave") == false)
        {
            PlayerPrefs.SetInt("AutoSave", 0);
        }

        // Coming back from creative mode goes straight back into the level scene.
        if (PlayerPrefs.GetInt("ExitingCreativeMode") == 1)
        {
            // Because this follows the default writes above, those keys exist before the level
            // scene loads, and the money fields are parsed as they stand at this moment.
            CreativeOpenScene();
        }

        // Language 1 shows the Cyrillic text; 0 and any other value show the Latin text.
        switch (PlayerPrefs.GetInt("Language"))
        {
            case 1:
                RussianLatinText.gameObject.SetActive(false);
                RussianCryllicText.gameObject.SetActive(true);
                break;
            case 0:
                RussianCryllicText.gameObject.SetActive(false);
                RussianLatinText.gameObject.SetActive(true);
                break;
            default:
                RussianCryllicText.gameObject.SetActive(false);
                RussianLatinText.gameObject.SetActive(true);
                break;
        }

        if (PlayerPrefs.HasKey("DoingBuild") == false)
        {
            // The GDPR check above already ran with this key possibly missing; GetInt gave 0
            // there, the same value written here.
            PlayerPrefs.SetInt("DoingBuild", 0);
        }

        // This tagged object must exist whenever DoingBuild is 0, or the call fails.
        if (PlayerPrefs.GetInt("DoingBuild") == 0)
        {
            GameObject.FindGameObjectWithTag("UnityAnalytics").SetActive(false);
        }

        // MUSIC ANS SOUND SETTINGS
        if (PlayerPrefs.HasKey("Sound") == false)
        {
            PlayerPrefs.SetInt("Sound", 0);
        }
        // AUDIO
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            // With Sound at 0 only the icon changes, and the UI volume is left as it is until the
            // button is pressed.
            soundButtonImg.sprite = soundAndMusicButtonSprites[0];
        }
        else if (PlayerPrefs.GetInt("Sound") == 1)
        {
            soundButtonImg.sprite = soundAndMusicButtonSprites[1];
            // While sound is on, the stored volume is reset to full on every menu start.
            PlayerPrefs.SetFloat("SoundVolume", 1);
            // The tag lookup is done once for the null check and again for the write; with no UI
            // object the volume step is skipped.
            if (GameObject.FindGameObjectWithTag("UI") != null)
            {
                GameObject.FindGameObjectWithTag("UI").GetComponent<AudioSource>().volume = 1;
            }

        }

        // MUSIC
        if (PlayerPrefs.HasKey("Music") == false)
        {
            PlayerPrefs.SetInt("Music", 0);
        }
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            musicButtonImg.sprite = soundAndMusicButtonSprites[0];
        }
        else if (PlayerPrefs.GetInt("Music") == 1)
        {
            musicButtonImg.sprite = soundAndMusicButtonSprites[1];
            // As with sound, the stored music volume is reset to full on each start while music is
            // on.
            PlayerPrefs.SetFloat("MusicVolume", 1);
            // With DoingBuild set, the tagged music object is used directly; otherwise
            // AudioManager sets the volume.
            if (PlayerPrefs.GetInt("DoingBuild") == 1)
            {
                backgroundMusic.GetComponent<AudioSource>().volume = 1;
            }
            else
            {
                AudioManager.instance.SetMusicVolume(1);
            }
        }
    }

    public void UnityAnalyticsTrackerButtonClick(int sceneBuildIndex)
    {
        // Only the build index passed by the button is stored; this method loads nothing itself.
        PlayerPrefs.SetInt("unityAnalyticTrackerSceneName", sceneBuildIndex);
    }

    public void ButtonClicked(int index)
    {
        // MainMenuButton:              0
        // StartGameButton:             1
        // CreateMapButton:             2
        // OpenFacebookLinkButton:      3
        // OpenDiscordLinkButton:       4
        // OpenEmailComposeButton:      5
        // PurchaseRemoveAds:           6
        // TutorialPlay:                7
        // CreativePlay:                8

        AudioManager.instance.PlayTapSfx(0);

        // The index is a scene build index, so these buttons depend on the order of scenes in the
        // build settings.
        SceneManager.LoadScene(index);
    }

    public void LevelButtonClicked(int index)
    {
        // Save for which character is clicked: Germany - 1, France - 2, Russia - 3, Ottoman Empire - 4, Austria Hungary - 5, USA - 6, Italy - 7, Red Army - 8, White Army - 9
        PlayerPrefs.SetInt("BattlefieldCharacter", index);

        // Clearing the flag makes the level scene and MoneyManager use campaign settings, and lets
        // the next menu Awake reroll the backdrop.
        PlayerPrefs.SetInt("UserCreatedLevels", 0);

        // A campaign level, not survival (CampaignSelection 5 or 6).
        PlayerPrefs.SetInt("CampaignSelection", 0);

        PlayerPrefs.SetInt("AutoSave", 1);

        // Every nation loads the same scene 1, and the nation is told apart only by
        // BattlefieldCharacter.
        SceneManager.LoadScene(1);
    }

    public void MainMenuButton()
    {
        // This gives the same result as ButtonClicked(0), but without the tap sound.
        SceneManager.LoadScene(0);
    }

    public void ClickMoneyTextFieldSelect()
    {
        // This only swaps the field reference; the text typed into it is left untouched.
        inputField = moneyPerWave;
    }

    public void ClickSocialMedia(string link)
    {
        // The address comes from the button's argument, so each social button carries its own
        // link.
        Application.OpenURL(link);
    }

    public void LanguageSelectionClick(int languageSelected)
    {
        // Russian
        if (languageSelected == 1)
        {
            // The stored value is the opposite of the argument: selection 1 stores 0 and shows
            // Latin, selection 0 stores 1 and shows Cyrillic, which is how Start reads it back,
            // and any other argument changes nothing.
            PlayerPrefs.SetInt("Language", 0);
            RussianLatinText.gameObject.SetActive(true);
            RussianCryllicText.gameObject.SetActive(false);
        }
        else if (languageSelected == 0)
        {
            PlayerPrefs.SetInt("Language", 1);
            RussianLatinText.gameObject.SetActive(false);
            RussianCryllicText.gameObject.SetActive(true);
        }
    }

    public void SoundButtonClicked()
    {
        // The toggle writes both the flag and the volume, so Start can restore the same state next
        // time.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            // The two branches are exclusive, and a stored flag other than 0 or 1 matches neither,
            // so a press then does nothing.
            soundButtonImg.sprite = soundAndMusicButtonSprites[1];
            PlayerPrefs.SetInt("Sound", 1);
            PlayerPrefs.SetFloat("SoundVolume", 1);
            if (GameObject.FindGameObjectWithTag("UI") != null)
            {
                GameObject.FindGameObjectWithTag("UI").GetComponent<AudioSource>().volume = 1;
            }
        }
        else if (PlayerPrefs.GetInt("Sound") == 1)
        {
            soundButtonImg.sprite = soundAndMusicButtonSprites[0];
            PlayerPrefs.SetInt("Sound", 0);
            PlayerPrefs.SetFloat("SoundVolume", 0);
            if (GameObject.FindGameObjectWithTag("UI") != null)
            {
                GameObject.FindGameObjectWithTag("UI").GetComponent<AudioSource>().volume = 0;
            }
        }
    }

    /// <summary>
    /// Same toggle as sound, but the volume goes to the tagged music object or to AudioManager,
    /// depending on DoingBuild.
    /// </summary>
    public void MusicButtonClicked()
    {
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            musicButtonImg.sprite = soundAndMusicButtonSprites[1];
            PlayerPrefs.SetInt("Music", 1);
            PlayerPrefs.SetFloat("MusicVolume", 1);
            // The target here must match the one Start picks from DoingBuild, so a restored volume
            // and a toggled volume reach the same audio source.
            if (PlayerPrefs.GetInt("DoingBuild") == 1)
            {
                backgroundMusic.GetComponent<AudioSource>().volume = 1;
            }
            else
            {
                AudioManager.instance.SetMusicVolume(1);
            }
        }
        else if (PlayerPrefs.GetInt("Music") == 1)
        {
            musicButtonImg.sprite = soundAndMusicButtonSprites[0];
            PlayerPrefs.SetInt("Music", 0);
            PlayerPrefs.SetFloat("MusicVolume", 0);
            if (PlayerPrefs.GetInt("DoingBuild") == 1)
            {
                backgroundMusic.GetComponent<AudioSource>().volume = 0;
            }
            else
            {
                AudioManager.instance.SetMusicVolume(0);
            }
        }
    }

    public void CreativeSelectPlayerCountry(int countryID)
    {
        // These creative setters only store keys; the level scene reads them once
        // CreativeOpenScene loads it, and the player country shares the BattlefieldCharacter key
        // with campaign play.
        PlayerPrefs.SetInt("BattlefieldCharacter", countryID);
    }

    public void CreativeSelectEnemyCountry(int countryID)
    {
        PlayerPrefs.SetInt("BattlefieldEnemy", countryID);
    }

    public void CreativeSelectMapType(int mapID)
    {
        // Menu Awake overwrites BattlefieldMap whenever UserCreatedLevels is 0; CreativeOpenScene
        // sets that flag to 1, so the chosen map survives a return to the menu.
        PlayerPrefs.SetInt("BattlefieldMap", mapID);
    }

    public void CreativeOpenScene()
    {
        // This flag makes the next scene and MoneyManager read the custom level's settings.
        PlayerPrefs.SetInt("UserCreatedLevels", 1);

        // The money typed into the creative setup goes with the level; an empty field keeps what
        // is stored.
        if (int.TryParse(startMoney.text, out int money))
        {
            // For example, "250" stores 250 and "-50" stores -50, while "25a" fails to parse and
            // leaves the previous value in place.
            PlayerPrefs.SetInt("BattlefieldStartMoney", money);
        }
        if (int.TryParse(moneyPerWave.text, out int perWave))
        {
            PlayerPrefs.SetInt("BattlefieldMoneyPerWave", perWave);
        }

        // This is the same build index LevelButtonClicked loads, so both paths share one level
        // scene and are told apart by UserCreatedLevels.
        SceneManager.LoadScene(1);
    }

    public void OpenLinkWarlordsConquest()
    {
        // Unlike ClickSocialMedia, the address here is fixed in code rather than passed in from
        // the button.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.GaldaBex.WarlordsConquest");
    }
}
