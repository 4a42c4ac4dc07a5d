/*
 * Saves and restores a level's placed structures as a JSON array string. Saving walks the static
 * objectsPlaced list and writes one object per structure: its placeable id, its rounded position,
 * the shared lastTimestamp and a health or level value. The string is stored in PlayerPrefs under
 * a slot key. Loading destroys the current structures, parses the array and instantiates
 * placeableObjects[id] at each saved position. Offline loads read PlayerPrefs and rebuild
 * objectsPlaced; online loads use server data and also apply offline healing and resource levels.
 * loadLevelKey links a load or slot save to the later parameterless SaveGame, and OnDisable clears
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using SimpleJSON;
using UnityEngine.UI;

public class SaveLoadManager : MonoBehaviour
{
    /// <summary>
    /// Structures that HandleLevelData serializes; each needs a StructurePos, whose id indexes
    /// placeableObjects on load. An offline load replaces the list with the objects it spawned.
    /// </summary>
    public static List<GameObject> objectsPlaced;
    /// <summary>
    /// Last level string handed to a load. LoadLevelOnline sets it even when the string is blank;
    /// LoadLevel sets it only for non-blank data.
    /// </summary>
    public static string loadedLevelData;
    /// <summary>
    /// Key of the level last loaded offline or saved through a slot; while it is null the
    /// parameterless SaveGame does nothing.
    /// </summary>
    public static string loadLevelKey;
    public static string tempLoadLevelKey;
    /// <summary>
    /// Slot picked by SaveLoadSlot.SlotClicked; the named SaveGame overload writes under its key.
    /// </summary>
    public static SaveLoadSlot currentClickedSaveLoadSlot;
    public GameObject SaveGamePopup;
    public GameObject OverwriteCurrentSavedGamePopup;
    public GameObject LoadGamePopup;
    public TextMeshProUGUI loadGameCurrentGameNameTxt;
    public TextMeshProUGUI saveGameCurrentGameNameTxt;

    //the persistent game objects of the currently loaded level
    public GameObject[]  placeableObjects;
    
    /// <summary>
    /// Writes the JSON array for objectsPlaced to PlayerPrefs under key, replacing any earlier
    /// value there; the display name lives separately under key + "name", written by the callers.
    /// </summary>
    public void SaveLevel( string key, string saveLevelName)
    {
        // the json string
        var levelData = HandleLevelData(saveLevelName, key);
        
        PlayerPrefs.SetString(key, levelData);

    }

    /// <summary>
    /// Saves the level being played again under the key it was last saved or loaded with.
    /// </summary>
    public void SaveGame()
    {
        if (loadLevelKey != null)
        {
            // The display name is read back from key + "name", which the slot save wrote, so a
            // re-save keeps the level's name.
            SaveLevel(loadLevelKey, PlayerPrefs.GetString(loadLevelKey + "name"));
        }
    }

    /// <summary>
    /// Saves the level in the clicked slot under the given name, with the level's settings for the
    /// load popup; a missing slot or name is an error and saves nothing.
    /// </summary>
    public void SaveGame(string levelName, Action<string> onError, Action<string> onSuccess)
    {
        if (currentClickedSaveLoadSlot == null || string.IsNullOrWhiteSpace(levelName))
        {
            onError("Choose a slot and a name for the level");
            return;
        }
        string key = currentClickedSaveLoadSlot.key;
        // Companion entries share the slot key as prefix: key + "name" holds the title and key +
        // "info" holds the settings.
        PlayerPrefs.SetString(key + "name", levelName);
        // Each setting's PlayerPrefs int is joined in SettingKeys order; e.g. values 2, 0 and 5
        // give "2,0,5", and a setting never stored reads as 0.
        PlayerPrefs.SetString(key + "info", string.Join(",", CustomLevelManager.SettingKeys.Select(setting => PlayerPrefs.GetInt(setting))));
        SaveLevel(key, levelName);
        // From here on, the parameterless SaveGame overwrites this same slot.
        loadLevelKey = key;
        onSuccess(levelName);
    }

    /// <summary>
    /// Runs when this manager is disabled, which Unity also does before destroying its object.
    /// </summary>
    void OnDisable()
    {
        // The level being left is no longer the loaded one: a later level's SaveGame saves nothing.
        loadLevelKey = null;

        GameObject textInputCanvas = GameObject.Find("TextInput_Canvas");
        
        if (textInputCanvas != null)
        {
            foreach (Transform child in textInputCanvas.transform)
            {
                Destroy(child.gameObject);
            }
            // The AddStructureUiManager references below are set to null only when
            // TextInput_Canvas also exists.
            if (GameObject.Find("AddStructureUiManager"))
            {

                AddStructureUiManager _addstuctureUIManager = GameObject.Find("AddStructureUiManager").GetComponent<AddStructureUiManager>();

            _addstuctureUIManager.stealScoreObject = null;
            _addstuctureUIManager.FillGunTowerObject = null;
            _addstuctureUIManager.upgradeLHQObject = null;
            _addstuctureUIManager.upgradeMedicStationObject = null;
            _addstuctureUIManager.declareWarObject = null;
            _addstuctureUIManager.changeLHQColorPopup = null;
            _addstuctureUIManager.changeStructureColorPopup = null;
            _addstuctureUIManager.clickedOnClickerObject = null;
            _addstuctureUIManager.upgradeClockerBtn = null;
            _addstuctureUIManager.upgradeSlotMachineObject = null;
            _addstuctureUIManager.repairSentryObject = null;
            _addstuctureUIManager.upgradeLookoutObject = null;
            _addstuctureUIManager.upgradeTurretObject = null;
            _addstuctureUIManager.upgradeMortarObject = null;
                

            _addstuctureUIManager.upgradeNurseRateObject = null;
            
            _addstuctureUIManager.repairCastleWallObject = null;
            _addstuctureUIManager.repairGateObject = null;
            _addstuctureUIManager.upgradeHospitalObject = null;
            
            _addstuctureUIManager.repairBallistaObject = null;

        
            _addstuctureUIManager.infirmaryRequestObject = null;
            _addstuctureUIManager.repairFlagHouseObject = null;
            _addstuctureUIManager.repairCastleRuinedWallObject = null;

            
            _addstuctureUIManager.upgradeBarracksObject = null;
            _addstuctureUIManager.changeSentryFactionObject = null;
            
            _addstuctureUIManager.upgradeCrystalRepairObject = null;
            

            _addstuctureUIManager.upgradeCrystalObject = null;
            _addstuctureUIManager.maxGunTowerSizeReached = null;
            _addstuctureUIManager.maxLookoutTowerSizeReached = null;
            _addstuctureUIManager.maxBallistaTowerSizeReached = null;
            _addstuctureUIManager.maxMortarTowerSizeReached = null;
            _addstuctureUIManager.starterLHQ = null;
            _addstuctureUIManager.captureClockerObject = null;
            _addstuctureUIManager.captureSlotMachineObject = null;
            _addstuctureUIManager.captureMedicStationObject = null;
            _addstuctureUIManager.upgradeResourceCollectorObject = null;
            _addstuctureUIManager.captureResourceCollectorObject = null;
            _addstuctureUIManager.conqueredCaptureObject = null;
            _addstuctureUIManager.changeStructureColor = null;

        }
        
        }
    }

    /// <summary>
    /// In online mode the key is ignored and the server's level data is loaded instead. Offline, a
    /// missing key or a blank string leaves the scene untouched.
    /// </summary>
    public void LoadLevel( string key )
    {

        if (UserAccountManager.onlineMode)
        {
            LoadLevelOnline(UserAccountManager.serverLevelData);
        }
        
        else if (PlayerPrefs.HasKey(key))
        {
            // load saved str
            var saveData = PlayerPrefs.GetString(key);

            if (saveData.Trim() == "")
            {
                return;
            }
            

            loadedLevelData = saveData;
            // Set only after the blank check, so a blank save keeps the previous key for SaveGame.
            loadLevelKey = key;
            
            
            // Destroys each placed object that carries a StructurePos before the saved level is
            // spawned.
            foreach (GameObject gObj in objectsPlaced)
            {
                var structurePos = gObj.GetComponent<StructurePos>();
                if (structurePos != null)
                {
                    Destroy(structurePos.gameObject);
                }
            }
            //destroy reward HP 
            Destroy(GameObject.Find("HP_reward(Clone)"));
            //destroy carbageCounter
            if (GameObject.Find("CarbageCounter(Clone)"))
            {
                var carbageCounter = GameObject.Find("CarbageCounter(Clone)").GetComponent<CarbagePile>();
                // Find returns a single object, so at most one counter and one grave stone are
                // removed per load. The pile leaves RestDataOnSave.clearedCarbageList before it is
                // destroyed; new piles are added in the spawn loop.
                RestDataOnSave.clearedCarbageList.Remove(carbageCounter);
                Destroy(carbageCounter.gameObject);
            }
            // destroy grave stones
            if (GameObject.Find("GraveStone(Clone)"))
            {
                var graveStone = GameObject.Find("GraveStone(Clone)").GetComponent<GraveStone>();
                Destroy(graveStone.gameObject);
            }



            // Expects a top-level array of objects with id, x and y; x and y are read as ints, so
            // an entry with x 3 and y -2 spawns at exactly (3, -2).
            var slots = JSONArray.Parse(saveData);
            var loadedObjs = new List<GameObject>();

            // The loop reads every saved entry.
            for (int i = 0; i < slots.Count; i++)
                {
                    if (slots[i] == null)
                    {
                        continue;
                    }
                    var id = slots[i]["id"].AsInt;
                    var pos = new Vector2(slots[i]["x"].AsInt, slots[i]["y"].AsInt);

                    // name is this manager's own GameObject name, so this branch applies to every
                    // entry or to none. When it matches, each entry spawns as a ruin through
                    // Health.DestroySet and stays out of loadedObjs, so it is not in objectsPlaced
                    // for the next save.
                    if (name.Contains("game_slot"))
                    {
                        // we know this has health stored - so we need to spawn a damaged archived version 
                        GameObject ruin = Instantiate(placeableObjects[id], gameObject.transform);
                        ruin.transform.position = pos;
                        ruin.GetComponent<Health>().DestroySet();
                        continue;
                    }

                    // Spawned as a child of this manager; an id outside placeableObjects throws an
                    // index exception.
                    var go = Instantiate(placeableObjects[id], gameObject.transform);
                    go.transform.position = pos;

                    if (go.GetComponent<CarbagePile>())
                    {

                        // Piles are registered with RestDataOnSave.clearedCarbageList, mirroring
                        // the removal before the loop.
                        RestDataOnSave.clearedCarbageList.Add(go.GetComponent<CarbagePile>());
                    }

                    loadedObjs.Add(go);
                }

            // objectsPlaced now holds only what this load spawned; the old list's objects that had
            // a StructurePos were queued for destruction above.
            objectsPlaced = loadedObjs;

        }
    }

    /// <summary>
    /// Rebuilds the level from a server JSON string. It clears structures and gem/coin walls,
    /// spawns entries under ObjectsParent, applies offline healing and resource levels, and may
    /// reroll the gate code. Then it spawns the held id-32 entry, replaces LevelOrganizer and
    /// refreshes the walls.
    /// </summary>
    public void LoadLevelOnline(string levelData)
    {
        loadedLevelData = levelData;



        if (levelData.Trim() == "")
        {
            return;
        }

        // Unlike LoadLevel, this method leaves the objectsPlaced list itself unchanged.
        foreach (GameObject gObj in objectsPlaced)
        {
            var structurePos = gObj.GetComponent<StructurePos>();
            if (structurePos != null)
            {
                Destroy(structurePos.gameObject);
            }
        }

       
        var gemCoinWallParent = GameObject.Find("GemCoinWallParent");
        
        if (gemCoinWallParent != null)
        {
            foreach (Transform child in gemCoinWallParent.transform)
            {
                Destroy(child.gameObject);
            }
        }
        
        var slots = JSONArray.Parse(levelData);

        bool hasBoss = false;
        Vector2 lastBossPos = Vector2.zero;
      
        int lastX = 0;
        int lastY = 0;
        // Newest timestamp, in milliseconds, among the entries spawned in the loop; the weekly
        // gate-code check compares against it.
        long lastSavedTimestamp = 0;
        for (int i = 0; i < slots.Count; i++)
        {
            if (slots[i] == null)
            {
                continue;
            }
            
            // a empty timestamp is the equivalent to a (0,0) position which would cause problems for digged up land so we need to skip this
            if (slots[i]["timestamps"] == null)
            {
                continue;
            }
            
            // get the last x and y position in level data
            if (slots[i]["x"].AsInt > lastX)
            {
                lastX = slots[i]["x"].AsInt;
            }
            
            if (slots[i]["y"].AsInt > lastY)
            {
                lastY = slots[i]["y"].AsInt;
            }
       

            // Entries with id 32 set hasBoss and are not spawned in the loop; only the last one's
            // position is kept, and a single instance is created after the loop.
            if (slots[i]["id"].AsInt == 32)
            {
                hasBoss = true;
                lastBossPos = new Vector2(slots[i]["x"].AsInt, slots[i]["y"].AsInt);
                continue;
            }
            
            // Find runs once per entry; every spawned object is re-parented under ObjectsParent,
            // which must exist.
            var ObjectsParent = GameObject.Find("ObjectsParent");
            GameObject go = Instantiate(placeableObjects[slots[i]["id"].AsInt], 
                new Vector2(slots[i]["x"].AsInt, slots[i]["y"].AsInt), Quaternion.identity);
            
            go.transform.parent = ObjectsParent.transform;

            var objectTimeStamp = slots[i]["timestamps"].AsLong;
            lastSavedTimestamp = Math.Max(lastSavedTimestamp, objectTimeStamp);
            var lastTimeStamp = UserAccountManager.lastTimestamp;
            // A fresh list per entry, so it holds at most this entry's gap;
            // DefaultIfEmpty(0).Min() turns a missing gap into 0 seconds.
            var timeDiffList = new List<double>();

            // Both timestamps are in milliseconds, and the gap counts only when both are positive.
            // E.g. a last timestamp of 1,000,090,000 and an object timestamp of 1,000,000,000 give
            // 90,000 ms, which is 90 seconds.
            if (objectTimeStamp > 0 && lastTimeStamp > 0)
            {
                double timeDiff = lastTimeStamp - objectTimeStamp;
                timeDiff /= 1000; // convert it to seconds;
                timeDiffList.Add(timeDiff);
            }

            if (go.GetComponent<AutoHealStats>() != null)
            {
                // For these structures "health" holds current health, as written by
                // HandleLevelData(string, string).
                var currentHealth = slots[i]["health"].AsInt;
                var autoHealLevel = go.GetComponent<AutoHealStats>().currentUpgradeLevel;
                var maxHealth = go.GetComponent<Health>().myStructureHealth.statMaxHealth;
                var healPerSec = go.GetComponent<AutoHealStats>().statHealPerSec;
                // Offline healing runs only when one heal tick would still leave the structure
                // below max health. With no time difference it keeps its saved health.
                if (currentHealth + healPerSec < maxHealth)
                {
                    // The coroutine runs on this manager with the elapsed seconds, the saved
                    // health, and the upgrade level read from the fresh instance rather than from
                    // the saved autoHeal field.
                    StartCoroutine(
                        go.GetComponent<AutoHealStats>().
                            LoadAutoHealUpgrades(timeDiffList.DefaultIfEmpty(0).Min(), currentHealth, autoHealLevel ));
                }

            }
            if (go.GetComponent<CarbagePile>())
            {
                RestDataOnSave.clearedCarbageList.Add(go.GetComponent<CarbagePile>());
            }

            if (go.GetComponent<UpgradableResource>() != null)
            {
                
                // For upgradable resources the saved "health" field carries resourceLevel. Levels
                // 0 and 1 leave the prefab as spawned; a saved 3 calls UpgradeResource(3).
                var upgradeLvl = slots[i]["health"].AsInt;
                print(upgradeLvl);
                
                if (upgradeLvl > 1)
                {
                    go.GetComponent<UpgradableResource>().UpgradeResource(upgradeLvl);
                }

                print("OBJECT :" + go + " id " + slots[i]["id"].AsInt + " LVL: " + go.GetComponent<UpgradableResource>().resourceLevel);
            }

        }

        //init uumber generator when last saved timestamp is longer than one week ago
        //new number should be generated so it's not the same last number anymore
        if (UserAccountManager.lastTimestamp > lastSavedTimestamp + 604800000)
        {
            // Random.Range with int arguments excludes the maximum, so the code falls between 100
            // and 998. With no spawned timestamps, lastSavedTimestamp stays 0 and any
            // lastTimestamp above one week of milliseconds triggers a reroll.
            UserAccountManager.gateCodeNumber = UnityEngine.Random.Range(100, 999);
        }


        if (hasBoss)
        {
            // Spawned at the kept position with no parent, unlike the objects from the loop.
            Instantiate(placeableObjects[32], lastBossPos, Quaternion.identity);
        }

        var levelOrganizer = GameObject.Find("LevelOrganizer");
        
        if (levelOrganizer.transform != null)
        {
            // The old LevelOrganizer is destroyed here, and an empty object of the same name is
            // created at the end of the method.
            Destroy(levelOrganizer.transform.gameObject);
        }
        // Children of _DontDestroyOnLoad whose names contain zDeveloper_Levels are destroyed; that
        // object must exist in the scene.
        foreach (Transform child in GameObject.Find("_DontDestroyOnLoad").transform)
        {
            if (child == null) { continue; }
            
            if (child.name.Contains("zDeveloper_Levels")) 
            {
                Destroy(child.gameObject);
            }
            
        }
        
        // gemCoinWallParent may be missing, as above. Every child needs a WallHealth.
        if (gemCoinWallParent != null)
        {
            foreach (Transform child in gemCoinWallParent.transform)
            {
                child.GetComponent<WallHealth>().LoadGemCoinWalls();
            }
        }
        
        new GameObject("LevelOrganizer");
    }
    
    /// <summary>
    /// Grab all saved objects and store them in an array with a unique id and their position in the list
    /// This will be stringified and saved
    /// </summary>
    /// 
    public static string HandleLevelData()
    {
        // Emits only id, x, y and a "timestamp" key per structure, with no health or autoHeal;
        // LoadLevelOnline skips entries that lack a "timestamps" key.
        var data = new string[objectsPlaced.Count];
    
        for(int i = 0; i < objectsPlaced.Count; i++)
        {
            var slot = objectsPlaced[i];
            var id = slot.transform.GetComponent<StructurePos>().id.ToString();
            // Positions round to whole units, matching the AsInt reads on load; e.g. (3.6, -1.2)
            // is written as 4 and -1.
            var x =  Mathf.Round(slot.transform.position.x).ToString();
            var y =  Mathf.Round(slot.transform.position.y).ToString();
            // Every entry gets the same current lastTimestamp, not a per-object value.
            var timestamp = UserAccountManager.lastTimestamp;

            data[i] = $"{{\"id\":{id},\"x\":{x},\"y\":{y},\"timestamp\":{timestamp} }}";
        }
        
        return $"[{string.Join(",", data)}]";
    }

    /// <summary>
    /// Serializes objectsPlaced for SaveLevel; the name and key arguments do not appear in the
    /// output.
    /// </summary>
    public static string HandleLevelData(string saveLevelName, string saveKey)
    {
        // list of the jsons in string format
        var data = new string[objectsPlaced.Count];
        
        for(int i = 0; i < objectsPlaced.Count; i++)
        {
          
            // objects reference;
            var slot = objectsPlaced[i];

            

            var id = slot.transform.GetComponent<StructurePos>().id.ToString();
            var x =  Mathf.Round(slot.transform.position.x).ToString();
            var y =  Mathf.Round(slot.transform.position.y).ToString();
            var timestamp = UserAccountManager.lastTimestamp;
            
            string health = "";

            if (slot.GetComponent<Health>() != null)
            {
                health = slot.GetComponent<Health>().myStructureHealth.currentHealthStat.ToString();
            }
            
            // Checked after Health, so a structure with both components stores its resource level
            // in the health field, and LoadLevelOnline reads it back the same way.
            if (slot.GetComponent<UpgradableResource>() != null)
            {
                health = slot.GetComponent<UpgradableResource>().resourceLevel.ToString();
                print(id);
                print("x:" + x + ",y:" + y + ",lvl:" + health);
            }
            
            
            // As with health, the field stays an empty string when the component is absent.
            string autoHealLevel = "";
            if (slot.GetComponent<AutoHealStats>() != null)
            {
                autoHealLevel = slot.GetComponent<AutoHealStats>().currentUpgradeLevel.ToString();
            }

            // Doubled braces are literal braces in the interpolated string; e.g.
            // {"id":4,"x":3,"y":-1,"timestamps":T,"health":80,"autoHeal":2 }.
            data[i] = $"{{\"id\":{id},\"x\":{x},\"y\":{y},\"timestamps\":{timestamp},\"health\":{health},\"autoHeal\":{autoHealLevel} }}";
        }

        return $"[{string.Join(",", data)}]";
    }
}
