/*
 * Counts the bunkers destroyed as one public int, which starts at zero.
 */
using UnityEngine;

public class BattleCompletionManager : MonoBehaviour
{
    public int bunkersDestroyed;
}
