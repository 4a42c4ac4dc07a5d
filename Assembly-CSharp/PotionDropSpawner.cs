/*
 * Stores a lifegain-potion drop flag and the time until the next potion, with no behaviour.
 */
using UnityEngine;

public class PotionDropSpawner : MonoBehaviour
{
    public bool potionLifegainDrop;
    public float timeUntilNextPotion;
}
