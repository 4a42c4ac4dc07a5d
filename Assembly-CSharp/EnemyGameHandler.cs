/*
 * Spawns enemy waves. Each running SpawnEnemySoldier coroutine handles one soldier prefab: it
 * waits timeBeforeFirstSpawn seconds, then every spawnRate seconds places a random number of
 * copies at _spawnPositionX. Each copy gets a random height between the maxY and minY parameters,
 * not the fields of the same name. The Health of each spawned unit is passed to AddTankToCount.
 */
using System.Collections;
using UnityEngine;

public partial class EnemyGameHandler : MonoBehaviour
{
    public GameObject[] enemySoldiers;
    public int[] timeBeforeFirstSpawn;
    public float[] spawnRate;
    public int[] soldiersToSpawnPerWaveMin;
    public int[] soldiersToSpawnPerWaveMax;
    float _spawnPositionX;
    public bool[] includeSoldier;


    float maxY;
    float minY;
    float tankMaxY;
    float tankMinY;

    public string[] unitsName;

    IEnumerator SpawnEnemySoldier(GameObject soldierToSpawn, float spawnRate, int soldiersToSpawnMin, int soldiersToSpawnMax, float timeBeforeFirstSpawn, float maxY, float minY)
    {
        yield return new WaitForSeconds(timeBeforeFirstSpawn);
        // Never ends by itself; it stops only when the coroutine is stopped or the handler's
        // GameObject is destroyed or deactivated.
        while (true)
        {
            // Random.Range excludes its int maximum, so + 1 lets a wave reach soldiersToSpawnMax.
            int count = Random.Range(soldiersToSpawnMin, soldiersToSpawnMax + 1);
            for (int i = 0; i < count; i++)
            {
                // The float Random.Range includes both ends, so minY -2 and maxY 2 allow any
                // height in [-2, 2].
                Vector3 position = new Vector3(_spawnPositionX, Random.Range(minY, maxY), 0f);
                AddTankToCount(Instantiate(soldierToSpawn, position, Quaternion.identity).GetComponent<Health>());
            }
            yield return new WaitForSeconds(spawnRate);
        }
    }

}
