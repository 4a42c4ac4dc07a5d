/*
 * Destroys a player soldier that enters this trigger while retreating from its trench.
 * TrenchRetreatCreative does the same through the shared LeaveField.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Random = UnityEngine.Random;

public class TrenchRetreat : MonoBehaviour
{
    private void Awake()
    {
        this.gameManager = UnityEngine.Object.FindObjectOfType<GameManager>();
    }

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
        // All three conditions must hold, so player soldiers walking forward and objects without
        // Movement pass through untouched.
        if (collision.CompareTag("Player") && movement != null && movement.soldierRetreatFromTrench)
        {
            UnityEngine.Object.Destroy(collision.gameObject);
        }
    }

    private GameManager gameManager;
}
