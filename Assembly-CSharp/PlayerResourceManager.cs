/*
 * Holds the player's current population and money as two ints, both zero until set.
 */
using UnityEngine;

public class PlayerResourceManager : MonoBehaviour
{
    public int currentPop;
    public int currentMoney;
}
