/*
 * A component that tags a GameObject with an integer id, which is zero until set.
 */
using UnityEngine;

public class StructurePos : MonoBehaviour
{
    public int id;
}
