using System.Collections;
using TMPro; 
using UnityEngine;
using UnityEngine.UI;

public class AdManagerUI : MonoBehaviour
{
    GameManager _gameManager;
    public int rewardedVideoReward = 50; // How much money player gets rewarded for watching ad.
    int _countdownTime; // How long until player has watched the ad
    int _countdownTicks; // What the countdown starts from, by difficulty
    [SerializeField]
    GameObject countdownBar; 
    Image _countdownBarImage; // Bar at top of screen that shows countdown
    TextMeshProUGUI _adMoneyText; // "+50 credits" UI text on top of screen
    ToastUI _toastAdShowFailed; // Toast message that notifies about if ad failed to show
    AudioSource _audioSourceAdRewardSound;
    public static AdManagerUI Instance { get; private set; }
    public bool[] adGameRewardUsed = new bool[4];
    public System.Action onAdCompleteActions;

    private void Awake()
    {
        Instance = this;
        FindReferences();

        // Subscribed in Awake with static events, so the handlers stay attached while this object
        // is disabled.
        AdManagerNew.OnRewardedAdWatched += AdManagerNew_OnRewardedAdWatched;
        AdManagerNew.OnShowAdFailed += AdManagerNew_OnShowAdFailed;
    }

    private void OnDestroy()
    {
        AdManagerNew.OnRewardedAdWatched -= AdManagerNew_OnRewardedAdWatched;
        AdManagerNew.OnShowAdFailed -= AdManagerNew_OnShowAdFailed;
    }

    private void FindReferences()
    {
        if (GameObject.Find("Game Manager").GetComponent<GameManager>() != null)
        {
            _gameManager = GameObject.Find("Game Manager").GetComponent<GameManager>();
        }

        if (countdownBar.GetComponentInChildren<Image>() != null)
        {
            _countdownBarImage = countdownBar.GetComponentInChildren<Image>();
        }

        if (GetComponentInChildren<TextMeshProUGUI>()  != null)
        {
            _adMoneyText = GetComponentInChildren<TextMeshProUGUI>();
        }

        if (GameObject.Find("Ad Money Generated Toast Canvas/Background").GetComponent<ToastUI>()  != null)
        {
            _toastAdShowFailed = GameObject.Find("Ad Money Generated Toast Canvas/Background").GetComponent<ToastUI>();
        }

        if (GameObject.Find("Ad Sound Toast/Ad Sound").GetComponent<AudioSource>() != null)
        {
            _audioSourceAdRewardSound = GameObject.Find("Ad Sound Toast/Ad Sound").GetComponent<AudioSource>();
        }
    }

    private void OnEnable()
    {
        // Sets the countdown time to the countdown time it takes 
        // until the advertisment has been seen
        switch (_gameManager.possibleDifficultySettings)
        {
            case 2:
                // Difficulty setting 2 waits 16 ticks of 0.1 seconds before the countdown reaches
                // zero.
                _countdownTicks = 16;
                break;
            case 3:
                // Difficulty setting 3 gets the shortest wait: 11 ticks, about 1.1 seconds.
                _countdownTicks = 11;
                break;
            default:
                // Any other difficulty value falls back to 21 ticks, about 2.1 seconds.
                _countdownTicks = 21;
                break;
        }
    }

    private void OnDisable()
    {
        if (_toastAdShowFailed != null)
        {
            _toastAdShowFailed.Hide();
        }
    }

    private void Start()
    {
        _countdownBarImage.fillAmount = 0; // Set countdown bar at top of screen to empty

        string adPosText = "+" + rewardedVideoReward.ToString(); 
        if (_adMoneyText != null)
        {
            _adMoneyText.text = adPosText; // Set +50 credits text at top of screen
        }
    }


    private void AdManagerNew_OnRewardedAdWatched(string placement)
    {
        if (rewardedVideoReward > 0)
        {
            _toastAdShowFailed.Hide();
            MoneyManager.Instance.AddMoney(rewardedVideoReward);
            // Lowering money spent by the reward keeps battle statistics from counting ad money as
            // spending.
            BattleStatistics.MoneySpent -= rewardedVideoReward;

            _audioSourceAdRewardSound.Play();
        }
        onAdCompleteActions?.Invoke();
    }
    private void AdManagerNew_OnShowAdFailed()
    {
        _toastAdShowFailed.Display(); // Communicate user that ad failed to show to the user
    }



    // IENUMERATORS
    
    // Play available rewarded advertisement to get rewarded with money,
    // save game after player was rewarded
    public void PlayRewardedAd()
    {
        // An ad only starts once the countdown is at zero, so a running countdown blocks a second
        // request.
        if (_countdownTime == 0)
        {
            _countdownTime = _countdownTicks;
            AdManagerNew.Instance.ShowRewardedAds(AdManagerNew.Instance.PlacementLevel);
            StartCoroutine(WaitForAdCountdown());
        }
    }

    IEnumerator WaitForAdCountdown()
    {
        // Each tick adds 0.1 to the bar fill, so 10 ticks fill the bar; longer countdowns push the
        // value past 1 and it stays full.
        while (_countdownTime != 0)
        {
            yield return new WaitForSeconds(0.1f);
            _countdownTime -= 1;
            _countdownBarImage.fillAmount += 0.1f;
        }
        // Saving happens only after the countdown ends, not when the reward event arrives.
        _gameManager.saveLoadManager.SaveGame();
    }
}
