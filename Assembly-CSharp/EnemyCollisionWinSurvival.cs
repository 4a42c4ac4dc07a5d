using TMPro;
using UnityEngine;

/// <summary>
/// Survival variant of the loss line, which may offer one ad-rewarded wave retry.
/// </summary>
public class EnemyCollisionWinSurvival : MonoBehaviour
{
    bool playMusicOnce = false;
    public AudioSource lostGameAudioSource;
    public AudioSource survivalRevivalAudioSource;

    public GameObject LostSurvivalGameMenu;
    SurvivalEnemyGameHandler survivalEnemyGameHandler;
    /// <summary>
    /// Set once the retry is spent, so the retry offer is not shown a second time.
    /// </summary>
    public bool retryWaveUsed;
    public GameObject mainMenuButton, restartButton, retryWavePanel, newHighscoreTxt;
    public TextMeshProUGUI youSurvivedTxt;
    public GameObject[] UI_elementsToDeactivate;

    private void Awake()
    {
        survivalEnemyGameHandler = FindObjectOfType<SurvivalEnemyGameHandler>();
        AdManagerNew.OnRewardedAdWatched += RewardedAdWatched;
    }

    private void OnDestroy()
    {
        AdManagerNew.OnRewardedAdWatched -= RewardedAdWatched;
    }

    /// <summary>
    /// The retry panel's rewarded ad resumes the run once it has been watched.
    /// </summary>
    private void RewardedAdWatched(string placement)
    {
        if (retryWavePanel.activeSelf && placement == AdManagerNew.Instance.PlacementSurvival)
        {
            RewardedAdFinished();
        }
    }

    /// <summary>
    /// The first enemy across ends the run: the waves survived are shown and a new high score is
    /// stored under the save name of the side chosen in the menu. The wave retry is offered once;
    /// after that the final menu shows at once.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Enemy") || GameManager.IsLost)
        {
            return;
        }
        GameManager.IsLost = true;
        foreach (GameObject element in UI_elementsToDeactivate)
        {
            element.SetActive(false);
        }

        int wavesSurvived = GameObject.FindGameObjectWithTag("WaveManager").GetComponent<WaveManager>().currentWave - 1;
        youSurvivedTxt.text = (PlayerPrefs.GetInt("Language") == 1 ? "Волн пережито: " : "Waves survived: ") + wavesSurvived;
        string highscoreSaveName = PlayerPrefs.GetString("SurvivalHighscoreSaveName");
        if (wavesSurvived > PlayerPrefs.GetInt(highscoreSaveName))
        {
            PlayerPrefs.SetInt(highscoreSaveName, wavesSurvived);
            newHighscoreTxt.SetActive(true);
        }

        if (!retryWaveUsed)
        {
            retryWaveUsed = true;
            retryWavePanel.SetActive(true);
        }
        else
        {
            CloseRetryWavePanel();
        }
    }

    public void CloseRetryWavePanel()
    {
        retryWavePanel.SetActive(false);
        LostSurvivalGameMenu.SetActive(true);
        mainMenuButton.SetActive(true);
        restartButton.SetActive(true);
        if (!playMusicOnce)
        {
            playMusicOnce = true;
            lostGameAudioSource.Play();
        }
    }

    /// <summary>
    /// Public so the rewarded-ad callback can resume the run after a completed ad: the wave's
    /// enemies are removed and the wave starts again.
    /// </summary>
    public void RewardedAdFinished()
    {
        retryWavePanel.SetActive(false);
        newHighscoreTxt.SetActive(false);
        foreach (GameObject element in UI_elementsToDeactivate)
        {
            element.SetActive(true);
        }
        GameManager.IsLost = false;
        survivalRevivalAudioSource.Play();
        survivalEnemyGameHandler.RetryWave();
    }


}
