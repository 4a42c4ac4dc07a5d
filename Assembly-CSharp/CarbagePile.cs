/*
 * An empty component; RestDataOnSave.clearedCarbageList collects instances of it.
 */
using UnityEngine;

public class CarbagePile : MonoBehaviour
{
}
