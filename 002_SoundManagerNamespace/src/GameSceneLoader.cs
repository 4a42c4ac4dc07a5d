using UnityEngine;

public class GameSceneLoader : MonoBehaviour
{
    public void GoToSceneAsync(int sceneIndex)
    {
    }
}
