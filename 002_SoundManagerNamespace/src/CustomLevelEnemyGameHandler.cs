using UnityEngine;

public class CustomLevelEnemyGameHandler : MonoBehaviour
{
}
