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
/// Player trench. It counts the soldiers in it, offers lock, attack and retreat buttons, and takes
/// enemy artillery strikes.
/// </summary>
public class Trench : MonoBehaviour
{
    // RVA: 0x760494 Offset: 0x760494 VA: 0x760494
    private void Awake() { }

    // RVA: 0x7605E0 Offset: 0x7605E0 VA: 0x7605E0
    private void Start() { }

    // RVA: 0x7609F8 Offset: 0x7609F8 VA: 0x7609F8
    private void Update() { }

    // RVA: 0x761048 Offset: 0x761048 VA: 0x761048
    private IEnumerator WaitBeforeNextAttack() { return null; }

    // RVA: 0x761118 Offset: 0x761118 VA: 0x761118
    private IEnumerator Attack() { return null; }

    // RVA: 0x7610B0 Offset: 0x7610B0 VA: 0x7610B0
    private IEnumerator EnemyArtillerystrike() { return null; }

    // RVA: 0x761180 Offset: 0x761180 VA: 0x761180
    private void OnTriggerEnter2D(Collider2D collision) { }

    // RVA: 0x7617B8 Offset: 0x7617B8 VA: 0x7617B8
    private void OnTriggerExit2D(Collider2D collision) { }

    // RVA: 0x761B78 Offset: 0x761B78 VA: 0x761B78
    public void RetreatFromTrenchButtonClicked() { }

    // RVA: 0x761CF4 Offset: 0x761CF4 VA: 0x761CF4
    public void RetreatFromBattlefieldClicked() { }

    // RVA: 0x761E84 Offset: 0x761E84 VA: 0x761E84
    public void AttackButtonClicked() { }

    // RVA: 0x761EB0 Offset: 0x761EB0 VA: 0x761EB0
    private IEnumerator retreatButtonDelay() { return null; }

    // RVA: 0x761F18 Offset: 0x761F18 VA: 0x761F18
    public void AttackButtonUnitClicked() { }

    // RVA: 0x762040 Offset: 0x762040 VA: 0x762040
    public void AttackMenuSoldierButtonClicked(int soldierValue) { }

    // RVA: 0x762104 Offset: 0x762104 VA: 0x762104
    public void LockUnlockClicked() { }

    // RVA: 0x76208C Offset: 0x76208C VA: 0x76208C
    private IEnumerator SpecificSoldierAttack(int soldierValue) { return null; }

    /// <summary>
    /// Prevents the attack-delay coroutine from being started again while one is pending.
    /// </summary>
    [Token(Token = "0x4000616")] [FieldOffset(Offset = "0x88")] private bool couroutineCheck;
    /// <summary>
    /// While locked, the trench is meant to hold its soldiers rather than send them on.
    /// </summary>
    [Token(Token = "0x4000617")] [FieldOffset(Offset = "0x89")] private bool trenchIsLocked;
    [Token(Token = "0x4000618")] [FieldOffset(Offset = "0x8A")] private bool manyPlayersInTrenchAttackTrench;
    /// <summary>
    /// Snapshot of the player soldier count, taken before an enemy attack so the count can be
    /// compared against it afterwards.
    /// </summary>
    [Token(Token = "0x4000619")] [FieldOffset(Offset = "0x8C")] public int playerSoldiersInTrenchBeforeEnemyAttack;
    /// <summary>
    /// Time of the next allowed artillery strike, spaced out by fireRate.
    /// </summary>
    [Token(Token = "0x400061B")] [FieldOffset(Offset = "0x98")] private float nextArtilleryStrike;
    [Token(Token = "0x400061C")] [FieldOffset(Offset = "0x9C")] private float fireRate;
    [Token(Token = "0x400061D")] [FieldOffset(Offset = "0xA0")] private bool attackButtonMenuOpen;
    /// <summary>
    /// Hidden from the Inspector because it is set at runtime, not by hand.
    /// </summary>
    [Token(Token = "0x400061F")] [FieldOffset(Offset = "0xB0")] [HideInInspector] public bool nearestTrench;
    /// <summary>
    /// Keeps the trench from being registered twice.
    /// </summary>
    [Token(Token = "0x4000620")] [FieldOffset(Offset = "0xB1")] private bool isAdded;
    /// <summary>
    /// Marks the starting trench. Set it on exactly one trench per level.
    /// </summary>
    [Token(Token = "0x4000624")] [FieldOffset(Offset = "0xD0")] public bool isFirstTrench;
    [Token(Token = "0x4000608")] [FieldOffset(Offset = "0x18")] public GameObject attackButton;
    [Token(Token = "0x4000609")] [FieldOffset(Offset = "0x20")] public GameObject lockUnlockButton;
    [Token(Token = "0x400060A")] [FieldOffset(Offset = "0x28")] public GameObject attackMenuButton;
    [Token(Token = "0x400060B")] [FieldOffset(Offset = "0x30")] public GameObject RetreatFromTrenchButton;
    [Token(Token = "0x400060C")] [FieldOffset(Offset = "0x38")] public Sprite lockedButtonSprite;
    [Token(Token = "0x400060D")] [FieldOffset(Offset = "0x40")] public Sprite unlockedButtonSprite;
    [Token(Token = "0x400060E")] [FieldOffset(Offset = "0x48")] public Sprite attackMenuButtonOpenSprite;
    [Token(Token = "0x400060F")] [FieldOffset(Offset = "0x50")] public Sprite attackMenuButtonCloseSprite;
    /// <summary>
    /// One button per soldier type. It pairs by index with attackMenuSoldiersInTrench and with the
    /// amount texts, so keep the orders in step.
    /// </summary>
    [Token(Token = "0x4000610")] [FieldOffset(Offset = "0x58")] public GameObject[] attackMenuSoldierButtons;
    [Token(Token = "0x4000611")] [FieldOffset(Offset = "0x60")] private List<TextMeshProUGUI> attackMenuSoldierTypeAmountTxt;
    /// <summary>
    /// Filled and emptied as soldiers enter and leave the trench trigger.
    /// </summary>
    [Token(Token = "0x4000612")] [FieldOffset(Offset = "0x68")] private List<GameObject> soldiersInTrench;
    /// <summary>
    /// One list per soldier type, indexed by the soldierValue passed to
    /// AttackMenuSoldierButtonClicked.
    /// </summary>
    [Token(Token = "0x4000613")] [FieldOffset(Offset = "0x70")] private List<GameObject>[] attackMenuSoldiersInTrench;
    [Token(Token = "0x4000614")] [FieldOffset(Offset = "0x78")] private AudioSource audioSource;
    [Token(Token = "0x4000615")] [FieldOffset(Offset = "0x80")] private GameManager gameManager;
    /// <summary>
    /// Soldiers that have left the trench. The retreat-from-battlefield button acts on these.
    /// </summary>
    [Token(Token = "0x4000621")] [FieldOffset(Offset = "0xB8")] public List<GameObject> soldiersInBattlefield;
    [Token(Token = "0x4000622")] [FieldOffset(Offset = "0xC0")] public GameObject retreatButton;
    [Token(Token = "0x4000625")] [FieldOffset(Offset = "0xD8")] private Canvas canvas;
    /// <summary>
    /// Font used for text created at runtime.
    /// </summary>
    [Token(Token = "0x4000626")] [FieldOffset(Offset = "0xE0")] public TMP_FontAsset textMeshProFont;
    [Token(Token = "0x400061A")] [FieldOffset(Offset = "0x90")] public GameObject artilleryStrikeLaunch;
    [Token(Token = "0x400061E")] [FieldOffset(Offset = "0xA8")] private DigitalRuby.SoundManagerNamespace.AudioManager audioManager;
    [Token(Token = "0x4000623")] [FieldOffset(Offset = "0xC8")] public GameObject retreatFromBattlefieldButton;
}
