/*
 * Records at Awake whether the session is online, and restarts a level by reloading the active
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnlineCreativeMode : MonoBehaviour
{
    public static OnlineCreativeMode instance;
    public bool isPlayingCreativeMode;

    private void Awake()
    {
        instance = this;
        // The value is copied only once, in Awake, so a later change to
        // UserAccountManager.onlineMode is not seen here.
        isPlayingCreativeMode = UserAccountManager.onlineMode;
    }

    /// <summary>
    /// Unpauses and loads the online level's scene again.
    /// </summary>
    public void RestartCurrentLevel()
    {
        // Time.timeScale is global and survives a scene load, so it is reset before the reload.
        Time.timeScale = 1f;
        GameManager.gameIsPaused = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
