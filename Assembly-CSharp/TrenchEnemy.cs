using System;
using System.Collections;
using System.Collections.Generic;
using Il2CppDummyDll;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Random = UnityEngine.Random;

/// <summary>
/// Enemy trench that tracks the soldiers inside it through its trigger and launches their attack.
/// </summary>
public class TrenchEnemy : MonoBehaviour
{
    // RVA: 0x762D94 Offset: 0x762D94 VA: 0x762D94
    private void Awake()
    {
        this.audioManager = UnityEngine.Object.FindObjectOfType<DigitalRuby.SoundManagerNamespace.AudioManager>();
        this.soldiersInTrench = new List<GameObject>();
    }

    // RVA: 0x762E04 Offset: 0x762E04 VA: 0x762E04
    private void Update()
    {
        // Once enough have gathered they go over the top together.
        if (this.soldiersInTrench.Count >= TrenchEnemy.soldiersToAttack)
        {
            this.Attack();
        }
    }

    // RVA: 0x762E68 Offset: 0x762E68 VA: 0x762E68
    public void Attack()
    {
        foreach (GameObject soldier in this.soldiersInTrench)
        {
            soldier.GetComponent<EnemyMovement>().insideTrench = false;
        }
        if (!this.attackSoundPlayed)
        {
            this.audioManager.PlayGameAndUserInterfaceSounds(0);
            base.StartCoroutine(this.WaitBeforePlayingAttackSoundAgain());
        }
    }

    // RVA: 0x76358C Offset: 0x76358C VA: 0x76358C
    private IEnumerator WaitBeforePlayingAttackSoundAgain()
    {
        this.attackSoundPlayed = true;
        yield return new WaitForSeconds(TrenchEnemy.attackSoundWait);
        this.attackSoundPlayed = false;
    }

    // RVA: 0x763168 Offset: 0x763168 VA: 0x763168
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // EnemyMovement stops the enemy's soldiers in this trench; it counts them.
        if (collision.CompareTag("Enemy") && collision.GetComponent<EnemyMovement>() != null && !this.soldiersInTrench.Contains(collision.gameObject))
        {
            this.soldiersInTrench.Add(collision.gameObject);
        }
    }

    // RVA: 0x7633E4 Offset: 0x7633E4 VA: 0x7633E4
    private void OnTriggerExit2D(Collider2D collision)
    {
        this.soldiersInTrench.Remove(collision.gameObject);
    }

    /// <summary>
    /// How many soldiers the trench gathers before they attack.
    /// </summary>
    public const int soldiersToAttack = 3;

    /// <summary>
    /// Seconds before the attack sound may play again.
    /// </summary>
    public const float attackSoundWait = 5f;

    private bool attackSoundPlayed;

    [Token(Token = "0x400063E")] [FieldOffset(Offset = "0x20")] private DigitalRuby.SoundManagerNamespace.AudioManager audioManager;
    /// <summary>
    /// Enemy count recorded before an attack, kept to compare the outcome against.
    /// </summary>
    [Token(Token = "0x400063F")] [FieldOffset(Offset = "0x28")] public int enemiesInTrenchBeforeAttack;
    /// <summary>
    /// Hidden from the Inspector because the triggers keep it current at runtime.
    /// </summary>
    [Token(Token = "0x400063D")] [FieldOffset(Offset = "0x18")] [HideInInspector] public List<GameObject> soldiersInTrench;
}
