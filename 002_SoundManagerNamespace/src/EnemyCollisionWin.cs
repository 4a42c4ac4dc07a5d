using UnityEngine;

/// <summary>
/// Trigger at the defended line; an enemy entering it loses the level.
/// </summary>
public class EnemyCollisionWin : MonoBehaviour
{
    bool playMusicOnce = false;
    AudioSource audioSource;
    public GameObject LostGameMenu;
    public GameObject pauseMenuOnlineCreative;
    /// <summary>
    /// Flags keep the loss handling and music from running again for later enemies.
    /// </summary>
    bool firstEnemyCrossed = false;

    int currentScene;


    private void Awake()
    {
       
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        
    }


}
