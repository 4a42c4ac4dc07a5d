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
/// Trigger zone that soldiers retreating from a trench reach.
/// </summary>
public class TrenchRetreat : MonoBehaviour
{
    // RVA: 0x764560 Offset: 0x764560 VA: 0x764560
    private void Awake()
    {
        this.gameManager = UnityEngine.Object.FindObjectOfType<GameManager>();
    }

    // RVA: 0x7645D0 Offset: 0x7645D0 VA: 0x7645D0
    private void OnTriggerEnter2D(Collider2D collision)
    {
        TrenchRetreat.LeaveField(collision);
    }

    /// <summary>
    /// A player soldier retreating from its trench leaves the field here.
    /// </summary>
    public static void LeaveField(Collider2D collision)
    {
        Movement movement = collision.GetComponent<Movement>();
        if (collision.CompareTag("Player") && movement != null && movement.soldierRetreatFromTrench)
        {
            UnityEngine.Object.Destroy(collision.gameObject);
        }
    }

    /// <summary>
    /// Looked up in Awake so the trigger handler already has it when first called.
    /// </summary>
    [Token(Token = "0x400065D")] [FieldOffset(Offset = "0x18")] private GameManager gameManager;
}
