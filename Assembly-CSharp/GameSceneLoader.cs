using UnityEngine;

public class GameSceneLoader : MonoBehaviour
{
    /// <summary>
    /// The loading screen hides itself soon after the scene starts, so it is looked for among the
    /// inactive objects too.
    /// </summary>
    public void GoToSceneAsync(int sceneIndex)
    {
        // A scene left from the pause menu starts unpaused.
        Time.timeScale = 1f;
        GameManager.gameIsPaused = false;
        FindObjectOfType<LoadingScreen>(true).LoadLevel(sceneIndex);
    }
}
