/*
 * Holds one TextMeshPro text reference, bunkersDestroyedCountTxt, which shows a count.
 */
using TMPro;
using UnityEngine;

public class BattleCompletionStatsUI : MonoBehaviour
{
    public TextMeshProUGUI bunkersDestroyedCountTxt;
}
