using UnityEngine;

public class SaveLoadUI : MonoBehaviour
{
    /// <summary>
    /// The save and load popups show the name the level was saved under.
    /// </summary>
    public void DisplaySavedLevel(string levelName)
    {
        SaveLoadManager saveLoadManager = FindObjectOfType<SaveLoadManager>();
        saveLoadManager.saveGameCurrentGameNameTxt.text = levelName;
        saveLoadManager.loadGameCurrentGameNameTxt.text = levelName;
    }
}
