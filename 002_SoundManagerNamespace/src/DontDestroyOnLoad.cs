using UnityEngine;

/// <summary>
/// Keeps a music object alive across scene loads; watches scene changes through ChangedActiveScene.
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour
{
    AudioSource audioSource;
    public bool hasBeenCreated;

    void Awake()
    {
        
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Signature matches SceneManager.activeSceneChanged, so it can be subscribed to that event.
    /// </summary>
    void ChangedActiveScene(UnityEngine.SceneManagement.Scene current, UnityEngine.SceneManagement.Scene next)
    {
        
    }
}
