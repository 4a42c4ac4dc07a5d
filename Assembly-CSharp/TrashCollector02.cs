using System;
using Il2CppDummyDll;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Random = UnityEngine.Random;

/// <summary>
/// Destroys its object after a set delay.
/// </summary>
public class TrashCollector02 : MonoBehaviour
{
    // RVA: 0x760410 Offset: 0x760410 VA: 0x760410
    private void Start()
    {
        Destroy(gameObject, timeBeforeDestroy);
    }

    /// <summary>
    /// Delay in seconds. Zero means removal at the first opportunity.
    /// </summary>
    [Token(Token = "0x4000607")] [FieldOffset(Offset = "0x18")] public float timeBeforeDestroy;
}
