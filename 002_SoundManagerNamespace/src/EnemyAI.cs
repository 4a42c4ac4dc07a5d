using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    public int health;
}
