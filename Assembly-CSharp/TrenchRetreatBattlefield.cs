/*
 * Sits under a player Trench and takes back into that trench the soldiers recalled from its
 * battlefield list.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Random = UnityEngine.Random;

public class TrenchRetreatBattlefield : MonoBehaviour
{
    private void Awake()
    {
        this.gameManager = UnityEngine.Object.FindObjectOfType<GameManager>();
        // GetComponentInParent checks this object first and then its parents, and finds the
        // nearest Trench.
        this.playerTrench = base.GetComponentInParent<Trench>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A soldier called back from the battlefield holds its trench again.
        Movement movement = collision.GetComponent<Movement>();
        // Remove succeeds only for soldiers in this trench's soldiersInBattlefield list, so
        // soldiers of other trenches walk on; each soldier is taken back once, because it leaves
        // the list here.
        if (movement != null && movement.soldierRetreatFromTrench && this.playerTrench.soldiersInBattlefield.Remove(collision.gameObject))
        {
            movement.soldierRetreatFromTrench = false;
            movement.insideTrench = true;
            movement.Trench = this.playerTrench.gameObject;
        }
    }

    private GameManager gameManager;
    private Trench playerTrench;
}
