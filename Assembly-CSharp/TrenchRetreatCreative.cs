/*
 * Destroys a retreating player soldier that enters this trigger, using the same check as
 * TrenchRetreat through TrenchRetreat.LeaveField.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Random = UnityEngine.Random;

public class TrenchRetreatCreative : MonoBehaviour
{
    private void Awake()
    {
        this.gameManager = UnityEngine.Object.FindObjectOfType<GameManager>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        TrenchRetreat.LeaveField(collision);
    }

    private GameManager gameManager;
}
