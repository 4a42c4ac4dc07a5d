/*
 * A save/load slot button backed by PlayerPrefs, using a slot key derived from its GameObject
 * name. Awake chooses the key and the label text: the stored level name, or in online mode the
 * stored server level string. SaveGame writes the level through the scene's SaveLoadManager and
 * closes its popups, and LoadGame hands the label text to LoadLevelOnline.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SaveLoadSlot : MonoBehaviour {

    public string key;
    string saveLevelName;
    public bool isEmpty;
    public bool isLoadSlot;
    TextMeshProUGUI saveSlotName;
    SaveLoadManager saveLoadManager;

    [HideInInspector]
    public static string[] loadGamePopupInfo;

    public string SaveLevelName
    {
        get => saveLevelName;
        set => saveLevelName = value;
    }

    void Awake() // Data in this method must be loaded and value set BEFORE game Start
    {
        key = name;
        
        saveLoadManager = FindObjectOfType<SaveLoadManager>();
        // The second TextMeshProUGUI under the slot in hierarchy order; the slot needs at least
        // two.
        saveSlotName = GetComponentsInChildren<TextMeshProUGUI>()[1];
        

        if (UserAccountManager.onlineMode)
        {
            var serverLevelKey = UserAccountManager.levelDataPath;
           
            
            if (PlayerPrefs.HasKey(serverLevelKey))
            {
                string levelData = PlayerPrefs.GetString(serverLevelKey);
                saveSlotName.text = levelData;
                
                // When server data is stored, the slot shows that string and uses the server key,
                // skipping the name lookup below.
                key = serverLevelKey;
                SaveLevelName = saveSlotName.text;
                return;
            }
        }
        
        if (PlayerPrefs.HasKey(key) && !string.IsNullOrWhiteSpace(saveSlotName.text) && saveSlotName.text != "" )
        {
            saveSlotName.text = PlayerPrefs.GetString(key + "name");
        }
        else
        {
            // Otherwise the login value is appended to the key, giving the same key SaveGame
            // writes to.
            key = key + GameObject.Find("GameManager").GetComponent<GameDataManager>().isPlayerLoggedIn;
            saveSlotName.text = PlayerPrefs.GetString(key + "name");
        }
    }

    void OnEnable()
    {
        print(key);
        // Unity runs Awake on this object first, so saveSlotName is already assigned here.
        SaveLevelName = saveSlotName.text;
    }


    public void SaveGame()
    {
        if (Time.timeScale <= 0)
        {
            Time.timeScale = 1;
        }
        // The slot's name with the login state, the key the load slots read.
        key = name + GameObject.Find("GameManager").GetComponent<GameDataManager>().isPlayerLoggedIn;
        saveLoadManager = FindObjectOfType<SaveLoadManager>();
        PlayerPrefs.SetString(key + "name", saveSlotName.text);
        // Asterisks are stripped only from the name passed to SaveLevel; key + "name" keeps the
        // label text as shown.
        SaveLevelName = SaveLevelName.Replace("*", "");
        saveLoadManager.SaveLevel(key, SaveLevelName);
        var btn = saveLoadManager.SaveGamePopup.GetComponentInChildren<SaveLoadManager>().gameObject.GetComponentInChildren<Button>();
        btn.interactable = false;
        saveLoadManager.SaveGamePopup.SetActive(false);
        saveLoadManager.OverwriteCurrentSavedGamePopup.SetActive(false);
        PlayerManager.saveToCloud.Invoke(true);
    }

    /// <summary>
    /// A click on the slot chooses it for the level's next save.
    /// </summary>
    public void SlotClicked()
    {
        SaveLoadManager.currentClickedSaveLoadSlot = this;
    }

    public void LoadGame()
    {
        
        saveLoadManager = FindObjectOfType<SaveLoadManager>();
        // The label is passed as level data, which matches the online case where Awake put the
        // stored server string into it.
        saveLoadManager.LoadLevelOnline(saveSlotName.text);

    }
}
