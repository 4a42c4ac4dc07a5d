/*
 * Keeps a resource's level; UpgradeResource stores the given level as it is, with no range check,
 * so it can also lower the level.
 */
using UnityEngine;

public class UpgradableResource : MonoBehaviour
{
    public int resourceLevel;

    public void UpgradeResource(int level)
    {
        resourceLevel = level;
    }
}
