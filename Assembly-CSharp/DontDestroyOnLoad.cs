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
        // Only the first music object is kept; a copy from a reloaded scene removes itself.
        foreach (DontDestroyOnLoad other in FindObjectsOfType<DontDestroyOnLoad>())
        {
            if (other != this && other.hasBeenCreated)
            {
                Destroy(gameObject);
                return;
            }
        }

        hasBeenCreated = true;
        audioSource = GetComponent<AudioSource>();
        DontDestroyOnLoad(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        UnityEngine.SceneManagement.SceneManager.activeSceneChanged += ChangedActiveScene;
    }

    /// <summary>
    /// Signature matches SceneManager.activeSceneChanged, so it can be subscribed to that event.
    /// </summary>
    void ChangedActiveScene(UnityEngine.SceneManagement.Scene current, UnityEngine.SceneManagement.Scene next)
    {
        if (!audioSource.isPlaying)
        {
            audioSource.Play();
        }
    }
}
