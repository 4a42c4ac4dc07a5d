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
/// Player trench variant that keeps lock and attack controls but has no attack menu or retreat
/// buttons.
/// </summary>
public class TrenchNoAttackButton : MonoBehaviour
{
    // RVA: 0x763788 Offset: 0x763788 VA: 0x763788
    private void Awake()
    {
        this.audioSource = base.GetComponent<AudioSource>();
        this.gameManager = UnityEngine.Object.FindObjectOfType<GameManager>();
        this.soldiersInTrench = new List<GameObject>();
        this.fireRate = Trench.artilleryFireRate;
    }

    // RVA: 0x763844 Offset: 0x763844 VA: 0x763844
    private void Start()
    {
        this.nextArtilleryStrike = Time.time + this.fireRate;
    }

    // RVA: 0x76387C Offset: 0x76387C VA: 0x76387C
    private void Update()
    {
        this.manyPlayersInTrenchAttackTrench = Trench.Hold(this, this.soldiersInTrench.Count, this.trenchIsLocked, this.gameManager, ref this.nextArtilleryStrike, this.fireRate);
    }

    // RVA: 0x76399C Offset: 0x76399C VA: 0x76399C
    private IEnumerator WaitBeforeNextAttack()
    {
        this.couroutineCheck = true;
        yield return new WaitForSeconds(Trench.attackDelay);
        this.couroutineCheck = false;
    }

    // RVA: 0x763A04 Offset: 0x763A04 VA: 0x763A04
    private IEnumerator EnemyArtillerystrike()
    {
        return Trench.Strike(this.artilleryStrikeLaunch, base.transform.position);
    }

    // RVA: 0x763A6C Offset: 0x763A6C VA: 0x763A6C
    private IEnumerator Attack()
    {
        if (this.couroutineCheck)
        {
            yield break;
        }
        base.StartCoroutine(this.WaitBeforeNextAttack());
        this.audioSource.Play();
        Trench.LeaveTrench(this.soldiersInTrench);
    }

    // RVA: 0x763AFC Offset: 0x763AFC VA: 0x763AFC
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Movement stops only in a Trench, so this trench stops the player's soldiers itself.
        Movement movement = collision.GetComponent<Movement>();
        if (!collision.CompareTag("Player") || movement == null || this.soldiersInTrench.Contains(collision.gameObject))
        {
            return;
        }
        movement.insideTrench = true;
        movement.Trench = base.gameObject;
        this.soldiersInTrench.Add(collision.gameObject);
    }

    // RVA: 0x763D34 Offset: 0x763D34 VA: 0x763D34
    private void OnTriggerExit2D(Collider2D collision)
    {
        this.soldiersInTrench.Remove(collision.gameObject);
    }

    // RVA: 0x763E20 Offset: 0x763E20 VA: 0x763E20
    public void AttackButtonClicked()
    {
        base.StartCoroutine(this.Attack());
    }

    // RVA: 0x763E4C Offset: 0x763E4C VA: 0x763E4C
    public void LockUnlockClicked()
    {
        this.trenchIsLocked = Trench.ToggleLock(this.trenchIsLocked, this.lockUnlockButton, this.lockedButtonSprite, this.unlockedButtonSprite);
    }

    /// <summary>
    /// Keeps soldiers in place while set. It is toggled by LockUnlockClicked, which also swaps the
    /// button sprite.
    /// </summary>
    [Token(Token = "0x400064A")] [FieldOffset(Offset = "0x51")] private bool trenchIsLocked;
    [Token(Token = "0x400064B")] [FieldOffset(Offset = "0x52")] private bool manyPlayersInTrenchAttackTrench;
    /// <summary>
    /// Player soldier count taken before an enemy attack.
    /// </summary>
    [Token(Token = "0x400064C")] [FieldOffset(Offset = "0x54")] public int playerSoldiersInTrenchBeforeEnemyAttack;
    /// <summary>
    /// Next allowed strike time. fireRate sets the gap between strikes.
    /// </summary>
    [Token(Token = "0x400064E")] [FieldOffset(Offset = "0x60")] private float nextArtilleryStrike;
    [Token(Token = "0x400064F")] [FieldOffset(Offset = "0x64")] private float fireRate;
    [Token(Token = "0x4000642")] [FieldOffset(Offset = "0x18")] public GameObject attackButton;
    [Token(Token = "0x4000643")] [FieldOffset(Offset = "0x20")] public GameObject lockUnlockButton;
    [Token(Token = "0x4000644")] [FieldOffset(Offset = "0x28")] public Sprite lockedButtonSprite;
    [Token(Token = "0x4000645")] [FieldOffset(Offset = "0x30")] public Sprite unlockedButtonSprite;
    /// <summary>
    /// Kept current by the enter and exit triggers.
    /// </summary>
    [Token(Token = "0x4000646")] [FieldOffset(Offset = "0x38")] private List<GameObject> soldiersInTrench;
    [Token(Token = "0x4000647")] [FieldOffset(Offset = "0x40")] private AudioSource audioSource;
    [Token(Token = "0x4000648")] [FieldOffset(Offset = "0x48")] private GameManager gameManager;
    /// <summary>
    /// Blocks a second attack-delay coroutine from starting while one is pending.
    /// </summary>
    [Token(Token = "0x4000649")] [FieldOffset(Offset = "0x50")] private bool couroutineCheck;
    [Token(Token = "0x400064D")] [FieldOffset(Offset = "0x58")] public GameObject artilleryStrikeLaunch;
    [Token(Token = "0x4000650")] [FieldOffset(Offset = "0x68")] private DigitalRuby.SoundManagerNamespace.AudioManager audioManager;
}
