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
/// Trigger zone for soldiers retreating from the battlefield.
/// </summary>
public class TrenchRetreatBattlefield : MonoBehaviour
{
    // RVA: 0x764744 Offset: 0x764744 VA: 0x764744
    private void Awake()
    {
        this.gameManager = UnityEngine.Object.FindObjectOfType<GameManager>();
        this.playerTrench = base.GetComponentInParent<Trench>();
    }

    // RVA: 0x7647D8 Offset: 0x7647D8 VA: 0x7647D8
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A soldier called back from the battlefield holds its trench again.
        Movement movement = collision.GetComponent<Movement>();
        if (movement != null && movement.soldierRetreatFromTrench && this.playerTrench.soldiersInBattlefield.Remove(collision.gameObject))
        {
            movement.soldierRetreatFromTrench = false;
            movement.insideTrench = true;
            movement.Trench = this.playerTrench.gameObject;
        }
    }

    [Token(Token = "0x400065E")] [FieldOffset(Offset = "0x18")] private GameManager gameManager;
    /// <summary>
    /// Player trench whose state a soldier reaching this zone is reported to.
    /// </summary>
    [Token(Token = "0x400065F")] [FieldOffset(Offset = "0x20")] private Trench playerTrench;
}
