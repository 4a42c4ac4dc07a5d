using UnityEngine;

public class OnlineCreativeMode : MonoBehaviour
{
    public static OnlineCreativeMode instance;
    public bool isPlayingCreativeMode;

    private void Awake()
    {
        instance = this;
    }

    public void RestartCurrentLevel()
    {
    }
}
