using UnityEngine;

public class EnemyAILogic : MonoBehaviour
{
    public bool IsIdle;
}
