using UnityEngine;

/// <summary>
/// An idle enemy, one that arrived after the level ended, neither walks nor shoots.
/// </summary>
public class EnemyAILogic : MonoBehaviour
{
    public bool IsIdle;

    private void Update()
    {
        if (IsIdle)
        {
            foreach (EnemyMovement movement in GetComponents<EnemyMovement>())
            {
                movement.enabled = false;
            }
            foreach (EnemyShooting shooting in GetComponents<EnemyShooting>())
            {
                shooting.enabled = false;
            }
            // Once stopped, the enemy stays idle; nothing is left to check each frame.
            enabled = false;
        }
    }
}
