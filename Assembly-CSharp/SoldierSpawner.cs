using UnityEngine;

/// <summary>
/// Places the units the player buys at its x, at random heights between minY and maxY.
/// </summary>
public class SoldierSpawner : MonoBehaviour
{
    /// <summary>
    /// Indexed by the unit buttons' UnitIdentification.
    /// </summary>
    public GameObject[] units;
    public float minY;
    public float maxY;

    public void SpawnUnits(int unitID, int amount)
    {
        for (int i = 0; i < amount; i++)
        {
            Instantiate(units[unitID], new Vector3(transform.position.x, Random.Range(minY, maxY), 0f), Quaternion.identity);
        }
    }
}
