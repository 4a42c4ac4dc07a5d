using System;
using System.Collections.Generic;
using UnityEngine;
using DigitalRuby.SoundManagerNamespace;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    AudioManager audioManager;
    [HideInInspector]
    public static bool gameIsPaused = false; // used to stop the timer, move camera and any other actions that should ONLY be done if the game is NOT paused
    public GameObject pauseMenu;
    public GameObject pauseMenuOnlineCreative;
    public GameObject backgroundPauseMenuOnlineCreative;
    public GameObject nextLevelMenu;
    public int nextSceneLoad;
    public bool enemyArtilleryActivated;
    [HideInInspector]
    public bool timeSinceLastEnemyArtillery;
    public GameObject unlockedUnitButton;
    public GameObject unlockedUnitUI;
    public bool unlockNewUnit;
    public string unitUnlockedName;
    bool muteSound = false;
    public Sprite soundButtonNormal;
    public Sprite soundButtonMuted;
    public Image SoundButton;

    [HideInInspector] public bool mainMenuButtonClicked = false;
    [HideInInspector] public bool restartButtonClicked = false;
    [HideInInspector] public List<GameObject> customLevelBunkers = new List<GameObject>();
    public Sprite enemyBunkerFullHealthSprite;
    CustomLevelManager customLevelManager;
    public bool includeAdButton;
    public Button adButton;
    public GameObject RewardedAdFinishedPopupBox;
    MoneyManager moneyManager;
    AdManagerUI adManager;
    public SaveLoadManager saveLoadManager;

    [HideInInspector] public bool isBeingDragged;

    public static Action<HostileEntity> OnEnemyDeath = delegate { };
    public static bool IsWon;
    public static bool IsLost;
    public static Node CurrentNode;
    public static bool audioAllowed = true;
    public const string TOTAL_LEVELS_COMPLETED_STR_KEY = "TotalLevelsCompleted";
    public int possibleDifficultySettings;

    private void Awake()
    {
        // A new level starts neither won nor lost.
        IsWon = false;
        IsLost = false;
        CurrentNode = new Node();

        // Only bunker clones spawned into custom levels get parented and tracked; every other
        // GameManager skips this block. Throws if no object is tagged LevelParent.
        if (this.gameObject.name == "EnemyBunker Full Health(Clone)")
        {
            // find the level parent and set this as a child of it - this will keep it organised
            GameObject LevelParent = GameObject.FindWithTag("LevelParent");
            this.transform.SetParent(LevelParent.transform);
            // add this object to the list of custom level bunkers
            customLevelBunkers.Add(this.gameObject);
        }
    }

    /// <summary>
    /// The singletons are read in Start, not Awake, so their own Awake calls have set Instance
    /// first.
    /// </summary>
    private void Start()
    {
        moneyManager = MoneyManager.Instance;
        adManager = AdManagerUI.Instance;
        // The reward popup opens once the level's rewarded ad has been watched.
        if (adManager != null)
        {
            adManager.onAdCompleteActions += () => RewardedAdFinishedPopupBox.SetActive(true);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        
    }

    /// <summary>
    /// Time.timeScale 0 freezes scaled time and physics, but unscaled UI animations keep running.
    /// </summary>
    public void PauseButtonClicked()
    {
        // set game to paused
        Time.timeScale = 0f;

        // Static, so it is shared by every GameManager and survives scene loads until something
        // resets it.
        gameIsPaused = true;

        // enable pause menu
        pauseMenu.SetActive(true);

        // make sure the player isnt dragging a unit prematurely
        isBeingDragged = false;
    }

    /// <summary>
    /// Mute is global through AudioListener.volume, while muteSound is per instance, so another
    /// GameManager's button can disagree with the real volume.
    /// </summary>
    public void SoundButtonClicked()
    {
        // swap sound button icon
        if (muteSound == false)
        {
            // flip muteSound bool
            muteSound = true;

            // mute all sound
            AudioListener.volume = 0;

            // swap sprite
            SoundButton.sprite = soundButtonMuted;
        }
        else if (muteSound == true)
        {
            // flip muteSound bool
            muteSound = false;

            // unmute all sound
            AudioListener.volume = 1;

            // swap sprite
            SoundButton.sprite = soundButtonNormal;
        }
    }

    /// <summary>
    /// Resume restores timeScale to exactly 1, so any other speed set before pausing is lost.
    /// </summary>
    public void ResumeButtonClicked()
    {
        // set game to unpaused (timescale = 1)
        Time.timeScale = 1f;

        // make sure isBeingDragged is false so that you cant drag a unit prematurely by having it true when pause menu is being ressumed and true becomes false upon mouse up input which is not updated anymore due to menu being active
        isBeingDragged = false;

        // hide pause menu
        pauseMenu.SetActive(false);

        // hide animation
        pauseMenu.GetComponent<PauseMenu>().animator.SetBool("hide", true);

        // set gameispaused bool to false as game isnt actually no longer paused
        gameIsPaused = false;
    }

    /// <summary>
    /// Online creative mode has its own pause menu and background, and both must be hidden.
    /// </summary>
    public void ResumeButtonClickedOnlineCreative()
    {
        // set game to unpaused (timescale = 1)
        Time.timeScale = 1f;

        // make sure isBeingDragged is false so that you cant drag a unit prematurely by having it true when pause menu is being ressumed and true becomes false upon mouse up input which is not updated anymore due to menu being active
        isBeingDragged = false;

        // hide pause menu
        pauseMenuOnlineCreative.SetActive(false);

        // hide background UI too
        backgroundPauseMenuOnlineCreative.SetActive(false);

        // set gameispaused bool to false as game isnt actually no longer paused
        gameIsPaused = false;
    }

    /// <summary>
    /// Campaign levels reload their scene, online creative levels go back through
    /// OnlineCreativeMode, and an offline CreativeLevel scene does nothing here.
    /// </summary>
    public void RestartButtonClicked()
    {
        // if NOT online creative mode
        if (!OnlineCreativeMode.instance.isPlayingCreativeMode && !SceneManager.GetActiveScene().name.Contains("CreativeLevel"))
        {
            // set game to unpaused (timescale = 1)
            Time.timeScale = 1f;

            // set gameispaused bool to false as game isnt actually no longer paused
            gameIsPaused = false;

            // load active scene
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        // if online creative mode
        else if (OnlineCreativeMode.instance.isPlayingCreativeMode)
        {
            // tell online creative mode this to start the levels over again
            OnlineCreativeMode.instance.RestartCurrentLevel();
        }

    }

    /// <summary>
    /// Scene 0 in the build order is the main menu.
    /// </summary>
    public void MainMenuButtonClicked()
    {
        // pass black fade panel out after 0.5 seconds
        FindObjectOfType<GameSceneLoader>().GoToSceneAsync(0);
    }

    public void NextLevelButtonClicked()
    {
        // pass black fade panel out after 0.5 seconds
        FindObjectOfType<GameSceneLoader>().GoToSceneAsync(nextSceneLoad);
    }

    public void UnlockedUnitButtonClick()
    {
        // WinLose must be in the scene, or FindObjectOfType returns null and this throws.
        StartCoroutine(FindObjectOfType<WinLose>().CloseNewUnitGraphic());
    }

    /// <summary>
    /// Pays a fixed 7 coins, hides the ad button so the reward can't be claimed twice, then saves
    /// so the money survives a quit.
    /// </summary>
    public void AcceptPopUpAdRewardButton()
    {
        // give reward
        moneyManager.AddMoney(7);

        // hide ad button
        adButton.gameObject.SetActive(false);

        // hide pop up
        RewardedAdFinishedPopupBox.SetActive(false);

        // save
        saveLoadManager.SaveGame();
    }

    public void ExitOnlineCreativeGame()
    {
        // Loads synchronously without resetting timeScale or gameIsPaused, so both keep their
        // values into scene 0.
        // The browser shows the level as it was left.
        OnlineLevelsManagerUI.returnedFromLevelFavorited = PauseMenuOnlineCreativeUI.userHasFavoritedLevel;
        OnlineLevelsManagerUI.returnedFromLevelLikes = PauseMenuOnlineCreativeUI.levelLikes;
        OnlineLevelsManagerUI.returnedFromLevelReported = PauseMenuOnlineCreativeUI.userHasReportedLevel;
        SceneManager.LoadScene(0);
    }

    public static void OnBossDeath(HostileEntity entity, object killer)
    {
        OnEnemyDeath(entity);
    }

    /// <summary>
    /// Shows the next-level menu, raises the completed-levels total to this level's build index
    /// and shows the unit this level unlocks, if any.
    /// </summary>
    public static void Win()
    {
        IsWon = true;
        GameManager gameManager = FindObjectOfType<GameManager>();
        gameManager.nextLevelMenu.SetActive(true);

        int level = SceneManager.GetActiveScene().buildIndex;
        if (level > PlayerPrefs.GetInt(TOTAL_LEVELS_COMPLETED_STR_KEY))
        {
            PlayerPrefs.SetInt(TOTAL_LEVELS_COMPLETED_STR_KEY, level);
        }

        if (gameManager.unlockNewUnit)
        {
            gameManager.unlockedUnitUI.SetActive(true);
            gameManager.unlockedUnitButton.SetActive(true);
        }
    }

    /// <summary>
    /// The zone of the battlefield this level plays in, as its scene sets it.
    /// </summary>
    public int currentZone;

    public int GetCurrentZone()
    {
        return currentZone;
    }

    /// <summary>
    /// The level being played, as a node of the campaign: DoCut plays its cut scenes (a boss's
    /// death plays one) and counts them.
    /// </summary>
    public class Node
    {
        public int Cuts;

        public void DoCut(int count)
        {
            Cuts += count;
        }
    }
}
