using UnityEngine;

public class SoldierSpawner : MonoBehaviour
{
}
