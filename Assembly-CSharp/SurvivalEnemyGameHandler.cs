using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Spawns the survival waves and counts the enemies left in each. Enemy type i joins from wave
/// spawnWave[i] with startAmount[i] soldiers, and increase[i] more each wave after; a cleared wave
/// advances the WaveManager's currentWave.
/// </summary>
public class SurvivalEnemyGameHandler : MonoBehaviour
{
    public GameObject[] enemySoldiers;
    public int[] startAmount;
    public int[] spawnWave;
    public int[] increase;
    public float timeBetweenWaves;
    public float spawnRate;
    public TextMeshProUGUI enemiesLeftTxt;
    public TextMeshProUGUI waveTxt;

    /// <summary>
    /// Enemies of this wave not yet killed, counting those still to spawn.
    /// </summary>
    public int enemiesLeft;

    List<Health> _enemies = new List<Health>();
    WaveManager waveManager;
    WeaponManager weaponManager;

    private void Awake()
    {
        waveManager = GameObject.FindGameObjectWithTag("WaveManager").GetComponent<WaveManager>();
        weaponManager = FindObjectOfType<WeaponManager>();
    }

    private void Start()
    {
        StartCoroutine(SpawnWaves());
    }

    IEnumerator SpawnWaves()
    {
        Bounds bounds = GetComponent<Collider2D>().bounds;
        while (true)
        {
            waveTxt.text = waveManager.currentWave.ToString();
            enemiesLeft = 0;
            for (int i = 0; i < enemySoldiers.Length; i++)
            {
                enemiesLeft += SoldiersInWave(i);
            }
            enemiesLeftTxt.text = enemiesLeft.ToString();
            yield return new WaitForSeconds(timeBetweenWaves);

            for (int i = 0; i < enemySoldiers.Length; i++)
            {
                for (int n = SoldiersInWave(i); n > 0 && !GameManager.IsLost; n--)
                {
                    Vector3 position = new Vector3(transform.position.x, Random.Range(bounds.min.y, bounds.max.y), 0f);
                    _enemies.Add(Instantiate(enemySoldiers[i], position, Quaternion.identity).GetComponent<Health>());
                    yield return new WaitForSeconds(spawnRate);
                }
            }
            // The wave is cleared once every one of its enemies is killed; a lost run waits here.
            yield return new WaitUntil(() => enemiesLeft <= 0 && !GameManager.IsLost);
            waveManager.currentWave++;
        }
    }

    int SoldiersInWave(int type)
    {
        int wavesSince = waveManager.currentWave - spawnWave[type];
        return wavesSince < 0 ? 0 : startAmount[type] + increase[type] * wavesSince;
    }

    /// <summary>
    /// Called once by each enemy killed: it leaves the count and earns its survival points.
    /// </summary>
    public void EnemyKilled(Health enemy)
    {
        _enemies.Remove(enemy);
        enemiesLeft--;
        enemiesLeftTxt.text = enemiesLeft.ToString();
        weaponManager.SurvivalPoints += enemy.survivalCrossEnemyLinesBonus;
    }

    /// <summary>
    /// Removes the wave's enemies and starts the same wave again.
    /// </summary>
    public void RetryWave()
    {
        StopAllCoroutines();
        foreach (Health enemy in _enemies)
        {
            if (enemy != null)
            {
                Destroy(enemy.gameObject);
            }
        }
        _enemies.Clear();
        StartCoroutine(SpawnWaves());
    }
}
