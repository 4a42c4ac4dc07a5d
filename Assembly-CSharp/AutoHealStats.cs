using System.Collections;
using UnityEngine;

public class AutoHealStats : MonoBehaviour
{
    public int currentUpgradeLevel;
    public int statHealPerSec;

    /// <summary>
    /// A structure loaded from the server has healed for the time it was away, up to its maximum.
    /// </summary>
    public IEnumerator LoadAutoHealUpgrades(double timeDiff, int currentHealth, int level)
    {
        currentUpgradeLevel = level;
        GetComponent<Health>().CurrentHealth = (float)(currentHealth + statHealPerSec * timeDiff);
        yield break;
    }
}
