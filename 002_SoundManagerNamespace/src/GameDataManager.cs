using UnityEngine;

public class GameDataManager : MonoBehaviour
{
    public static GameDataManager instance;
    public int currentLevelNumber;
    public int health;
    public bool isPlayerLoggedIn;

    private void Awake()
    {
        instance = this;
    }

    public void EmitHealthUI(HealthUI healthUI)
    {
    }
}
