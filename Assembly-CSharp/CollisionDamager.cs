/*
 * Stores an impact damage value, a health value and an in-fire flag, with no behaviour.
 */
using UnityEngine;

public class CollisionDamager : MonoBehaviour
{
    public int impactDamage;
    public int health;
    public bool inFire;
}
