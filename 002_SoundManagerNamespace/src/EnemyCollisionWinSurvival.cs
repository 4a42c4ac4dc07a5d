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
       
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        
    }

    public void CloseRetryWavePanel()
    {
        
    }

    /// <summary>
    /// Public so the rewarded-ad callback can resume the run after a completed ad.
    /// </summary>
    public void RewardedAdFinished()
    {
       
    }


}
