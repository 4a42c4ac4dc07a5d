/*
 * A component with one public method, BoostPowerCheck, which takes no arguments.
 */
using UnityEngine;

public class CurrencyButtons : MonoBehaviour
{
    public void BoostPowerCheck()
    {
    }
}
