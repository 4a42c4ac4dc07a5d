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

/// <summary>
/// Player trench. It counts the soldiers in it, offers lock, attack and retreat buttons, and takes
/// enemy artillery strikes.
/// </summary>
public class Trench : MonoBehaviour
{
    private void Awake()
    {
        this.audioSource = base.GetComponent<AudioSource>();
        this.gameManager = UnityEngine.Object.FindObjectOfType<GameManager>();
        this.soldiersInTrench = new List<GameObject>();
        this.soldiersInBattlefield = new List<GameObject>();
        this.attackMenuSoldierTypeAmountTxt = new List<TextMeshProUGUI>();
        this.attackMenuSoldiersInTrench = new List<GameObject>[this.attackMenuSoldierButtons.Length];
        this.fireRate = Trench.artilleryFireRate;
    }

    private void Start()
    {
        // Each soldier-type button of the closed attack menu gets a text with the number of its
        // type in the trench.
        for (int i = 0; i < this.attackMenuSoldierButtons.Length; i++)
        {
            this.attackMenuSoldiersInTrench[i] = new List<GameObject>();
            TextMeshProUGUI amount = new GameObject("Amount").AddComponent<TextMeshProUGUI>();
            amount.transform.SetParent(this.attackMenuSoldierButtons[i].transform);
            amount.font = this.textMeshProFont;
            this.attackMenuSoldierTypeAmountTxt.Add(amount);
            this.attackMenuSoldierButtons[i].SetActive(false);
        }
        this.nearestTrench = this.isFirstTrench;
        this.nextArtilleryStrike = Time.time + this.fireRate;
    }

    private void Update()
    {
        for (int i = 0; i < this.attackMenuSoldierTypeAmountTxt.Count; i++)
        {
            this.attackMenuSoldierTypeAmountTxt[i].text = this.attackMenuSoldiersInTrench[i].Count.ToString();
        }
        this.manyPlayersInTrenchAttackTrench = Trench.Hold(this, this.soldiersInTrench.Count, this.trenchIsLocked, this.gameManager, ref this.nextArtilleryStrike, this.fireRate);
    }

    private IEnumerator WaitBeforeNextAttack()
    {
        this.couroutineCheck = true;
        yield return new WaitForSeconds(Trench.attackDelay);
        this.couroutineCheck = false;
    }

    private IEnumerator Attack()
    {
        return this.SendOut(this.soldiersInTrench);
    }

    private IEnumerator EnemyArtillerystrike()
    {
        return Trench.Strike(this.artilleryStrikeLaunch, base.transform.position);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Movement stops the player's soldiers here; the trench counts them, in all and by type,
        // and becomes the nearest trench.
        if (!collision.CompareTag("Player") || collision.GetComponent<Movement>() == null || this.soldiersInTrench.Contains(collision.gameObject))
        {
            return;
        }
        this.soldiersInTrench.Add(collision.gameObject);
        this.attackMenuSoldiersInTrench[collision.GetComponent<Health>().attackMenuSoldierValue].Add(collision.gameObject);
        foreach (Trench trench in UnityEngine.Object.FindObjectsOfType<Trench>())
        {
            trench.nearestTrench = trench == this;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        GameObject soldier = collision.gameObject;
        if (!this.soldiersInTrench.Remove(soldier))
        {
            return;
        }
        foreach (List<GameObject> soldiersOfType in this.attackMenuSoldiersInTrench)
        {
            soldiersOfType.Remove(soldier);
        }
        // One that leaves toward the enemy is on the battlefield, from where it can be called back.
        Movement movement = soldier.GetComponent<Movement>();
        if (movement != null && !movement.soldierRetreatFromTrench)
        {
            this.soldiersInBattlefield.Add(soldier);
        }
    }

    public void RetreatFromTrenchButtonClicked()
    {
        // They walk back to the retreat zone behind the trench.
        foreach (GameObject soldier in this.soldiersInTrench)
        {
            soldier.GetComponent<Movement>().soldierRetreatFromTrench = true;
        }
        base.StartCoroutine(this.retreatButtonDelay());
    }

    public void RetreatFromBattlefieldClicked()
    {
        // The living ones leave any trench they hold further on and walk back until this trench's
        // TrenchRetreatBattlefield takes them in again.
        this.soldiersInBattlefield.RemoveAll(soldier => soldier == null || soldier.GetComponent<Health>().IsDead);
        foreach (GameObject soldier in this.soldiersInBattlefield)
        {
            Movement movement = soldier.GetComponent<Movement>();
            movement.insideTrench = false;
            movement.soldierRetreatFromTrench = true;
        }
        base.StartCoroutine(this.retreatButtonDelay());
    }

    public void AttackButtonClicked()
    {
        base.StartCoroutine(this.Attack());
    }

    private IEnumerator retreatButtonDelay()
    {
        // The retreat buttons rest for the attack delay once used.
        this.retreatButton.SetActive(false);
        yield return new WaitForSeconds(Trench.attackDelay);
        this.retreatButton.SetActive(true);
    }

    public void AttackButtonUnitClicked()
    {
        this.attackButtonMenuOpen = !this.attackButtonMenuOpen;
        foreach (GameObject button in this.attackMenuSoldierButtons)
        {
            button.SetActive(this.attackButtonMenuOpen);
        }
        this.attackMenuButton.GetComponent<Image>().sprite = this.attackButtonMenuOpen ? this.attackMenuButtonOpenSprite : this.attackMenuButtonCloseSprite;
    }

    public void AttackMenuSoldierButtonClicked(int soldierValue)
    {
        base.StartCoroutine(this.SpecificSoldierAttack(soldierValue));
    }

    public void LockUnlockClicked()
    {
        this.trenchIsLocked = Trench.ToggleLock(this.trenchIsLocked, this.lockUnlockButton, this.lockedButtonSprite, this.unlockedButtonSprite);
    }

    private IEnumerator SpecificSoldierAttack(int soldierValue)
    {
        return this.SendOut(this.attackMenuSoldiersInTrench[soldierValue]);
    }

    /// <summary>
    /// Sends the soldiers out toward the enemy with the trench's call, unless the last attack's
    /// delay still runs.
    /// </summary>
    private IEnumerator SendOut(List<GameObject> soldiers)
    {
        if (this.couroutineCheck)
        {
            yield break;
        }
        base.StartCoroutine(this.WaitBeforeNextAttack());
        this.audioSource.Play();
        Trench.LeaveTrench(soldiers);
    }

    /// <summary>
    /// Seconds between two attacks from one trench.
    /// </summary>
    public const float attackDelay = 3f;

    /// <summary>
    /// Seconds between two enemy artillery strikes on one trench.
    /// </summary>
    public const float artilleryFireRate = 10f;

    /// <summary>
    /// An unlocked trench holding this many soldiers sends them on.
    /// </summary>
    public const int manyPlayersInTrench = 5;

    /// <summary>
    /// Sets the soldiers walking out of their trench, firing again once out.
    /// </summary>
    public static void LeaveTrench(List<GameObject> soldiers)
    {
        foreach (GameObject soldier in soldiers)
        {
            Movement movement = soldier.GetComponent<Movement>();
            movement.insideTrench = false;
            movement.closeToTrenchPlayer = false;
        }
    }

    /// <summary>
    /// Flips a trench's lock and shows it on its button.
    /// </summary>
    public static bool ToggleLock(bool locked, GameObject button, Sprite lockedSprite, Sprite unlockedSprite)
    {
        button.GetComponent<Image>().sprite = locked ? unlockedSprite : lockedSprite;
        return !locked;
    }

    /// <summary>
    /// A player trench's work each frame: an unlocked one that fills up sends its soldiers on (a
    /// locked one keeps them), and with the enemy's artillery on a held one is shelled once per
    /// fireRate. Tells whether it is full.
    /// </summary>
    public static bool Hold(MonoBehaviour trench, int soldiers, bool locked, GameManager gameManager, ref float nextArtilleryStrike, float fireRate)
    {
        bool full = soldiers >= Trench.manyPlayersInTrench;
        if (full && !locked)
        {
            trench.StartCoroutine("Attack");
        }
        if (soldiers > 0 && Time.time > nextArtilleryStrike && gameManager.enemyArtilleryActivated)
        {
            nextArtilleryStrike = Time.time + fireRate;
            trench.StartCoroutine("EnemyArtillerystrike");
        }
        return full;
    }

    /// <summary>
    /// The strike comes down on the trench.
    /// </summary>
    public static IEnumerator Strike(GameObject artilleryStrikeLaunch, Vector3 position)
    {
        UnityEngine.Object.Instantiate<GameObject>(artilleryStrikeLaunch, position, Quaternion.identity);
        yield break;
    }

    /// <summary>
    /// Prevents the attack-delay coroutine from being started again while one is pending.
    /// </summary>
    private bool couroutineCheck;
    /// <summary>
    /// While locked, the trench is meant to hold its soldiers rather than send them on.
    /// </summary>
    private bool trenchIsLocked;
    private bool manyPlayersInTrenchAttackTrench;
    /// <summary>
    /// Snapshot of the player soldier count, taken before an enemy attack so the count can be
    /// compared against it afterwards.
    /// </summary>
    public int playerSoldiersInTrenchBeforeEnemyAttack;
    /// <summary>
    /// Time of the next allowed artillery strike, spaced out by fireRate.
    /// </summary>
    private float nextArtilleryStrike;
    private float fireRate;
    private bool attackButtonMenuOpen;
    /// <summary>
    /// Hidden from the Inspector because it is set at runtime, not by hand.
    /// </summary>
    [HideInInspector] public bool nearestTrench;
    /// <summary>
    /// Keeps the trench from being registered twice.
    /// </summary>
    private bool isAdded;
    /// <summary>
    /// Marks the starting trench. Set it on exactly one trench per level.
    /// </summary>
    public bool isFirstTrench;
    public GameObject attackButton;
    public GameObject lockUnlockButton;
    public GameObject attackMenuButton;
    public GameObject RetreatFromTrenchButton;
    public Sprite lockedButtonSprite;
    public Sprite unlockedButtonSprite;
    public Sprite attackMenuButtonOpenSprite;
    public Sprite attackMenuButtonCloseSprite;
    /// <summary>
    /// One button per soldier type. It pairs by index with attackMenuSoldiersInTrench and with the
    /// amount texts, so keep the orders in step.
    /// </summary>
    public GameObject[] attackMenuSoldierButtons;
    private List<TextMeshProUGUI> attackMenuSoldierTypeAmountTxt;
    /// <summary>
    /// Filled and emptied as soldiers enter and leave the trench trigger.
    /// </summary>
    private List<GameObject> soldiersInTrench;
    /// <summary>
    /// One list per soldier type, indexed by the soldierValue passed to
    /// AttackMenuSoldierButtonClicked.
    /// </summary>
    private List<GameObject>[] attackMenuSoldiersInTrench;
    private AudioSource audioSource;
    private GameManager gameManager;
    /// <summary>
    /// Soldiers that have left the trench. The retreat-from-battlefield button acts on these.
    /// </summary>
    public List<GameObject> soldiersInBattlefield;
    public GameObject retreatButton;
    private Canvas canvas;
    /// <summary>
    /// Font used for text created at runtime.
    /// </summary>
    public TMP_FontAsset textMeshProFont;
    public GameObject artilleryStrikeLaunch;
    private DigitalRuby.SoundManagerNamespace.AudioManager audioManager;
    public GameObject retreatFromBattlefieldButton;
}
