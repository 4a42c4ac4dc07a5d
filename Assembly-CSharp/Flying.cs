/*
 * An empty component that adds nothing but its own type to a GameObject.
 */
using UnityEngine;

public class Flying : MonoBehaviour
{
}
