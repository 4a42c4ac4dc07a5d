using UnityEngine;

/// <summary>
/// The enemies of a user level: the level's enemy spawner waits until the level is played, then
/// sends the enemy types the level includes, the more often the harder the level.
/// </summary>
public class CustomLevelEnemyGameHandler : MonoBehaviour
{
    public void StartEnemies()
    {
        EnemyGameHandler enemies = FindObjectOfType<EnemyGameHandler>();
        // A survival level sends its own waves, from Play on.
        if (enemies == null)
        {
            FindObjectOfType<SurvivalEnemyGameHandler>().enabled = true;
            return;
        }
        for (int i = 0; i < enemies.unitsName.Length; i++)
        {
            enemies.includeSoldier[i] = PlayerPrefs.GetInt(enemies.unitsName[i], 1) == 1;
            enemies.spawnRate[i] /= CustomLevelManager.levelDifficulty + 1;
        }
        enemies.enabled = true;
    }
}
