using UnityEngine;

public class SurvivalEnemyGameHandler : MonoBehaviour
{
}
