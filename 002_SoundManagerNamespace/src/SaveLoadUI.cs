using UnityEngine;

public class SaveLoadUI : MonoBehaviour
{
    public void DisplaySavedLevel(string levelName)
    {
    }
}
