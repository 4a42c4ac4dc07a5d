/*
 * A component that stores one int, statsLevel, which is zero until something sets it.
 */
using UnityEngine;

public class BunkerUnitUpgrades : MonoBehaviour
{
    public int statsLevel;
}
