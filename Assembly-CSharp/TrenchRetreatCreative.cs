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
/// Retreat trigger zone for the creative mode scene.
/// </summary>
public class TrenchRetreatCreative : MonoBehaviour
{
    // RVA: 0x764A68 Offset: 0x764A68 VA: 0x764A68
    private void Awake()
    {
        this.gameManager = UnityEngine.Object.FindObjectOfType<GameManager>();
    }

    // RVA: 0x764AD8 Offset: 0x764AD8 VA: 0x764AD8
    private void OnTriggerEnter2D(Collider2D collision)
    {
        TrenchRetreat.LeaveField(collision);
    }

    /// <summary>
    /// Found in Awake, before any trigger can fire.
    /// </summary>
    [Token(Token = "0x4000660")] [FieldOffset(Offset = "0x18")] private GameManager gameManager;
}
