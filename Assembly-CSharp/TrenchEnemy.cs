/*
 * Keeps a list of the enemy soldiers, tagged Enemy and carrying EnemyMovement, that stand in this
 * trigger. While at least soldiersToAttack of them are listed, it releases all of them each frame
 * by clearing insideTrench. The attack sound goes through the AudioManager at most once per
 * attackSoundWait seconds. The attackSoundPlayed flag, set and cleared by the wait coroutine,
 * enforces that limit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Random = UnityEngine.Random;

public class TrenchEnemy : MonoBehaviour
{
    private void Awake()
    {
        this.audioManager = UnityEngine.Object.FindObjectOfType<DigitalRuby.SoundManagerNamespace.AudioManager>();
        this.soldiersInTrench = new List<GameObject>();
    }

    private void Update()
    {
        // Once enough have gathered they go over the top together.
        if (this.soldiersInTrench.Count >= TrenchEnemy.soldiersToAttack)
        {
            // This repeats every frame for as long as three or more stay listed; it stops once
            // enough of them have walked out of the trigger to drop the count below that.
            this.Attack();
        }
    }

    public void Attack()
    {
        foreach (GameObject soldier in this.soldiersInTrench)
        {
            soldier.GetComponent<EnemyMovement>().insideTrench = false;
        }
        // StartCoroutine runs the coroutine up to its first yield at once, so attackSoundPlayed is
        // already true for any later call in the same frame.
        if (!this.attackSoundPlayed)
        {
            this.audioManager.PlayGameAndUserInterfaceSounds(0);
            base.StartCoroutine(this.WaitBeforePlayingAttackSoundAgain());
        }
    }

    private IEnumerator WaitBeforePlayingAttackSoundAgain()
    {
        this.attackSoundPlayed = true;
        yield return new WaitForSeconds(TrenchEnemy.attackSoundWait);
        this.attackSoundPlayed = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // EnemyMovement stops the enemy's soldiers in this trench; it counts them.
        if (collision.CompareTag("Enemy") && collision.GetComponent<EnemyMovement>() != null && !this.soldiersInTrench.Contains(collision.gameObject))
        {
            this.soldiersInTrench.Add(collision.gameObject);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Remove ignores objects that were never added, so any collider leaving the trigger can be
        // passed here.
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

    private DigitalRuby.SoundManagerNamespace.AudioManager audioManager;
    public int enemiesInTrenchBeforeAttack;
    [HideInInspector] public List<GameObject> soldiersInTrench;
}
