using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    /// <summary>
    /// The enemy's health as its Health keeps it.
    /// </summary>
    public int health => (int)GetComponent<Health>().CurrentHealth;
}
