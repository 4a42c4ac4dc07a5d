/*
 * A component that stores one level number, barrackLvl, as a plain int.
 */
using UnityEngine;

public class HQBarrack : MonoBehaviour
{
    public int barrackLvl;
}
