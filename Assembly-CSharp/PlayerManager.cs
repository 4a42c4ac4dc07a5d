/*
 * Awake stores this component in a static instance, so the last one woken wins. It also exposes
 * static shooting and trench flags, two shared callbacks and a shoot key.
 */
using System;
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public static PlayerManager instance;
    public static bool isShooting;
    public static bool inTrench;
    public static Action animationAttack;
    public static Action<bool> saveToCloud;
    public KeyCode shootKey;

    private void Awake()
    {
        instance = this;
    }
}
