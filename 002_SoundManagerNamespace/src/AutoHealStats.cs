using System.Collections;
using UnityEngine;

public class AutoHealStats : MonoBehaviour
{
    public int currentUpgradeLevel;
    public int statHealPerSec;

    public IEnumerator LoadAutoHealUpgrades(double timeDiff, int currentHealth, int level)
    {
        yield break;
    }
}
