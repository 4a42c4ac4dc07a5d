using UnityEngine;

public class GameDataManager : MonoBehaviour
{
    public static GameDataManager instance;
    public int currentLevelNumber;
    public int health;
    public bool isPlayerLoggedIn;
    /// <summary>
    /// One object per HealthUI value, shown when that damage is taken.
    /// </summary>
    public GameObject[] healthUIs;

    private void Awake()
    {
        instance = this;
    }

    public void EmitHealthUI(HealthUI healthUI)
    {
        healthUIs[(int)healthUI].SetActive(true);
    }
}
