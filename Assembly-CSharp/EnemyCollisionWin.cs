/*
 * The first collider tagged Enemy to enter this trigger loses the level. GameManager.IsLost is
 * set, either the online creative pause menu or LostGameMenu is shown, and the attached
 * AudioSource plays.
 */
using UnityEngine;

public class EnemyCollisionWin : MonoBehaviour
{
    bool playMusicOnce = false;
    AudioSource audioSource;
    public GameObject LostGameMenu;
    public GameObject pauseMenuOnlineCreative;
    bool firstEnemyCrossed = false;

    int currentScene;


    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Enemy") || firstEnemyCrossed)
        {
            return;
        }
        // Set first so any later enemy entering the trigger returns early and never reopens a
        // menu.
        firstEnemyCrossed = true;
        GameManager.IsLost = true;

        // An online level shows its own pause menu, which tells the player the level was lost.
        if (OnlineCreativeMode.instance.isPlayingCreativeMode)
        {
            pauseMenuOnlineCreative.SetActive(true);
        }
        else
        {
            LostGameMenu.SetActive(true);
        }

        if (!playMusicOnce)
        {
            playMusicOnce = true;
            audioSource.Play();
        }
    }


}
