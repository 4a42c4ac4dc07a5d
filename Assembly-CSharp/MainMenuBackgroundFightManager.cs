/*
 * Runs a decorative battle behind the main menu by picking random countries for both sides,
 * showing the saved map and dropping unit prefabs near two spawn points. The country indices drawn
 * in Awake select one prefab from every unit array, and Start then sets the vertical spawn band,
 * enables the map and starts five spawn coroutines per side. Infantry coroutines place one burst
 * and end, while vehicle coroutines repeat until the object is destroyed or deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class MainMenuBackgroundFightManager : MonoBehaviour
{
    // Current Country ID
    // ALL UNITS EXCEP AMBULANCE AND ENGINEERS
    public GameObject[] alliedRiflemen;
    /// <summary>
    /// Allied arrays are indexed by _playerCountry (0 to 6) and need seven prefabs each; enemy
    /// arrays use _enemyCountry (0 to 4) and need five.
    /// </summary>
    public GameObject[] alliedAssault;
    public GameObject[] alliedMachinegunner;
    public GameObject[] alliedSpecialman;
    public GameObject[] alliedVehicles;
    public GameObject[] enemyRiflemen;
    public GameObject[] enemyAssault;
    public GameObject[] enemyMachinegunner;
    public GameObject[] enemySpecialman;
    public GameObject[] enemyVehicles;
    public Transform enemySpawnPos;
    public Transform playerSpawnPos;
    public GameObject[] mapTypes;
    public GameObject[] weatherTypes;
    int _mapType;
    int _playerCountry;
    int _enemyCountry;
    string _mapTypeKey;

    float _maxY;
    float _minY;

    private void Awake()
    {
        // Integer Random.Range excludes its upper bound, so these give 0 to 6 and 0 to 4, matching
        // the seven and five enum entries below.
        _playerCountry = UnityEngine.Random.Range(0, 7);
        _enemyCountry = UnityEngine.Random.Range(0, 5);
        // PlayerPrefs.GetInt returns 0 for a key that was never saved, so the first map is the
        // fallback.
        _mapType = PlayerPrefs.GetInt("BattlefieldMap");
    }

    private void Start()
    {
        _maxY = 1700f;
        _minY = 10f;

        _mapTypeKey = PlayerPrefs.GetString("BattlefieldMapKey");
        _mapType = PlayerPrefs.GetInt("BattlefieldMap");
        
        MapTypeCirculation();
        SpawnEnemyUnits();
        SpawnPlayerUnits();
    }

    private void SpawnEnemyUnits()
    {
        // Infantry arrive after 0.05 s in one burst: a spawn rate of 0 sends no more.
        StartCoroutine(SpawnSoldier(enemyRiflemen[_enemyCountry], 0f, 10, 11, 0.05f, _maxY, _minY, enemySpawnPos));
        StartCoroutine(SpawnSoldier(enemyAssault[_enemyCountry], 0f, 10, 11, 0.05f, _maxY, _minY, enemySpawnPos));
        StartCoroutine(SpawnSoldier(enemyMachinegunner[_enemyCountry], 0f, 10, 11, 0.05f, _maxY, _minY, enemySpawnPos));
        StartCoroutine(SpawnSoldier(enemySpecialman[_enemyCountry], 0f, 10, 11, 0.05f, _maxY, _minY, enemySpawnPos));
        // The integer range gives a repeat interval of 15 to 34 seconds, drawn once for this
        // coroutine; the first vehicles appear after 7 s.
        StartCoroutine(SpawnSoldier(enemyVehicles[_enemyCountry], UnityEngine.Random.Range(15, 35), 1, 2, 7, _maxY, _minY, enemySpawnPos));
    }

    private void SpawnPlayerUnits()
    {
        StartCoroutine(SpawnSoldier(alliedRiflemen[_playerCountry], 0f, 10, 11, 0.05f, _maxY, _minY, playerSpawnPos));
        StartCoroutine(SpawnSoldier(alliedAssault[_playerCountry], 0f, 10, 11, 0.05f, _maxY, _minY, playerSpawnPos));
        StartCoroutine(SpawnSoldier(alliedMachinegunner[_playerCountry], 0f, 10, 11, 0.05f, _maxY, _minY, playerSpawnPos));
        StartCoroutine(SpawnSoldier(alliedSpecialman[_playerCountry], 0f, 10, 11, 0.05f, _maxY, _minY, playerSpawnPos));
        StartCoroutine(SpawnSoldier(alliedVehicles[_playerCountry], UnityEngine.Random.Range(15, 35), 1, 2, 7, _maxY, _minY, playerSpawnPos));
    }

    /// <summary>
    /// Spawn loop: after the first delay it places a burst near spawnPos, then waits spawnRate
    /// seconds and repeats; with a spawn rate of 0 the first burst is the only one.
    /// </summary>
    IEnumerator SpawnSoldier(GameObject soldierToSpawn, float spawnRate, int soldiersToSpawnMin, int soldiersToSpawnMax, float timeBeforeFirstSpawn, float maxY, float minY, Transform spawnPos)
    {
        yield return new WaitForSeconds(timeBeforeFirstSpawn);

        while (true)
        {
            // gennem et randon tal med mellem 0 og MaxSolderSpawn, som en solder får med GameObject,
            // og bruger å spawne resten af soldatene rundt om vores solder
            int currentSoldersToSpawn = Random.Range(soldiersToSpawnMin, soldiersToSpawnMax);
            // The inclusive bound places one more than the drawn count, so 10 gives 11 soldiers
            // and 1 gives 2 vehicles.
            for (int j = 0; j <= currentSoldersToSpawn; ++j)
            {
                float randY = Random.Range(minY, maxY);
                // Units land up to 5 units to either side of the spawn point, anywhere between
                // minY and maxY, with z held at 0.
                Vector3 temp = new Vector3(spawnPos.position.x + UnityEngine.Random.Range(-5f, 5f), randY, 0);
                GameObject newAIObject = Instantiate(soldierToSpawn, temp, Quaternion.identity) as GameObject;
            }

            if (spawnRate <= 0f)
            {
                yield break;
            }
            yield return new WaitForSeconds(spawnRate);
        }
    }

    int MapTypeCirculation()
    {
        // An out-of-range _mapType leaves every map hidden.
        for (int i = 0; i < mapTypes.Length; i++)
        {
            if (_mapType == i)
            {
                mapTypes[i].SetActive(true);
            }
            else
            {
                mapTypes[i].SetActive(false);
            }
        }
        return _mapType;
    }

    enum EnemyCountry
    {
        Germany,         //0
        OttomanEmpire,   //1
        AustriaHungary,  //2
        WhiteArmy,       //3
        RedArmy          //4
    }

    enum PlayerCountry
    {
        Britian,       //0
        France,        //1
        Russia,        //2
        RedArmy,       //3
        USA,           //4
        Italy,         //5
        WhiteArmy,     //6
    }

}
