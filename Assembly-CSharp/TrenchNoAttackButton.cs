/*
 * A player trench that counts the player's soldiers entering its trigger and holds them there by
 * setting Movement.insideTrench and Movement.Trench itself. Each frame it passes the count to
 * Trench.Hold. When five or more soldiers are in and the trench is unlocked, Hold starts this
 * object's Attack coroutine by name. It starts EnemyArtillerystrike the same way when the enemy
 * artillery is on. The automatic attack and the attack button share the couroutineCheck cooldown
 * of Trench.attackDelay seconds.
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

public class TrenchNoAttackButton : MonoBehaviour
{
    private void Awake()
    {
        this.audioSource = base.GetComponent<AudioSource>();
        this.gameManager = UnityEngine.Object.FindObjectOfType<GameManager>();
        this.soldiersInTrench = new List<GameObject>();
        this.fireRate = Trench.artilleryFireRate;
    }

    private void Start()
    {
        // The first shelling comes only after fireRate, so a trench starting at 2 seconds can be
        // hit no earlier than just after 12 seconds, and only while it holds a soldier.
        this.nextArtilleryStrike = Time.time + this.fireRate;
    }

    private void Update()
    {
        // Hold starts coroutines by the strings "Attack" and "EnemyArtillerystrike", so those two
        // private methods must keep exactly these names.
        this.manyPlayersInTrenchAttackTrench = Trench.Hold(this, this.soldiersInTrench.Count, this.trenchIsLocked, this.gameManager, ref this.nextArtilleryStrike, this.fireRate);
    }

    private IEnumerator WaitBeforeNextAttack()
    {
        this.couroutineCheck = true;
        yield return new WaitForSeconds(Trench.attackDelay);
        this.couroutineCheck = false;
    }

    private IEnumerator EnemyArtillerystrike()
    {
        return Trench.Strike(this.artilleryStrikeLaunch, base.transform.position);
    }

    /// <summary>
    /// Hold calls this every frame while the trench is full; the cooldown lets only one call in
    /// three seconds through, and released soldiers drop off the list as they leave the trigger.
    /// </summary>
    private IEnumerator Attack()
    {
        if (this.couroutineCheck)
        {
            yield break;
        }
        // The cooldown coroutine sets couroutineCheck before its first yield, so further calls in
        // the same frame already stop at the check.
        base.StartCoroutine(this.WaitBeforeNextAttack());
        this.audioSource.Play();
        Trench.LeaveTrench(this.soldiersInTrench);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Movement stops only in a Trench, so this trench stops the player's soldiers itself.
        Movement movement = collision.GetComponent<Movement>();
        if (!collision.CompareTag("Player") || movement == null || this.soldiersInTrench.Contains(collision.gameObject))
        {
            return;
        }
        // This trench's own object becomes the soldier's Trench.
        movement.insideTrench = true;
        movement.Trench = base.gameObject;
        this.soldiersInTrench.Add(collision.gameObject);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // A collider that was never counted is ignored by Remove.
        this.soldiersInTrench.Remove(collision.gameObject);
    }

    public void AttackButtonClicked()
    {
        base.StartCoroutine(this.Attack());
    }

    public void LockUnlockClicked()
    {
        this.trenchIsLocked = Trench.ToggleLock(this.trenchIsLocked, this.lockUnlockButton, this.lockedButtonSprite, this.unlockedButtonSprite);
    }

    private bool trenchIsLocked;
    private bool manyPlayersInTrenchAttackTrench;
    public int playerSoldiersInTrenchBeforeEnemyAttack;
    private float nextArtilleryStrike;
    private float fireRate;
    public GameObject attackButton;
    public GameObject lockUnlockButton;
    public Sprite lockedButtonSprite;
    public Sprite unlockedButtonSprite;
    private List<GameObject> soldiersInTrench;
    private AudioSource audioSource;
    private GameManager gameManager;
    private bool couroutineCheck;
    public GameObject artilleryStrikeLaunch;
    private DigitalRuby.SoundManagerNamespace.AudioManager audioManager;
}
