/*
 * Holds the enemy side's current population and money as two ints, both zero until set.
 */
using UnityEngine;

public class EnemyResourceManager : MonoBehaviour
{
    public int currentPop;
    public int currentMoney;
}
