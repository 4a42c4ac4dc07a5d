// Builds a level's trenches as the scene holds them, through the game's classes only: the player's
// trench with its buttons and retreat zones, the enemy's trench with its mortar, and the sprites of
// the trench's attack buttons.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

public static class TrenchScene
{
    /// <summary>
    /// The countries by their countryID, as the menu numbers them.
    /// </summary>
    public static readonly string[] Countries = new[] { "British" }.Concat(Nations).ToArray();

    /// <summary>
    /// The attack menu's soldier types, by Health.attackMenuSoldierValue, up to the mortar team's.
    /// </summary>
    public static readonly string[] SoldierTypes = Enumerable.Range(0, 14)
        .Select(i => i switch { 0 => "Rifleman", 1 => "Bayonet", 3 => "Flamethrower", 4 => "Tank", 13 => "Mortar", _ => "Type " + i }).ToArray();

    /// <summary>
    /// The player's trench at -4 with the retreat zone behind it, the enemy's trench at 4 with its
    /// mortar, and the attack buttons showing the player's country: in a user level the one the
    /// level's CustomLevelManager names, else the campaign's (BattlefieldCharacter).
    /// </summary>
    public static Trench Build()
    {
        bool userLevel = PlayerPrefs.GetInt("UserCreatedLevels") == 1;
        var trench = PlayerTrench(-4f);
        Zone("Retreat Zone", -8f, 0.5f, userLevel ? typeof(TrenchRetreatCreative) : typeof(TrenchRetreat)).SetActive(true);
        EnemyTrench(4f);
        var images = Hidden("Trench Attack Button Images");
        if (userLevel)
        {
            UnityEngine.Object.FindObjectOfType<CustomLevelManager>().trenchAttackBtnImages = Countries.Select((country, id) =>
                new CustomLevelManager.TrenchAttackBtnImages { countryName = country, countryID = id, attackBtnImages = AttackButtonSprites(country) }).ToArray();
            images.AddComponent<CustomTrenchAttackBtnImages>().attackBtns = trench.attackMenuSoldierButtons;
        }
        else
        {
            Wire(images.AddComponent<TrenchAttackBtnImages>(), ("attackBtns", trench.attackMenuSoldierButtons),
                ("trenchAttackBtnSprites", AttackButtonSprites(Countries[PlayerPrefs.GetInt("BattlefieldCharacter")])));
        }
        images.SetActive(true);
        return trench;
    }

    static Sprite[] AttackButtonSprites(string country) => SoldierTypes.Select(type => Sprite(country + " " + type)).ToArray();

    /// <summary>
    /// The level's first trench, two units wide: its attack, lock, attack-menu and retreat buttons
    /// call it as a player presses them, and its battlefield retreat zone stands in its middle.
    /// </summary>
    public static Trench PlayerTrench(float x)
    {
        var trench = TrenchZone<Trench>("Player Trench", x);
        trench.isFirstTrench = true;
        trench.attackMenuButton = PressTo("Attack Menu Button", trench.AttackButtonUnitClicked);
        trench.attackMenuSoldierButtons = SoldierTypes.Select((type, i) => PressTo(type + " Attack Button", () => trench.AttackMenuSoldierButtonClicked(i))).ToArray();
        trench.retreatButton = new GameObject("Retreat Buttons");
        trench.RetreatFromTrenchButton = PressTo("Retreat From Trench Button", trench.RetreatFromTrenchButtonClicked);
        trench.retreatFromBattlefieldButton = PressTo("Retreat From Battlefield Button", trench.RetreatFromBattlefieldClicked);
        trench.RetreatFromTrenchButton.transform.SetParent(trench.retreatButton.transform);
        trench.retreatFromBattlefieldButton.transform.SetParent(trench.retreatButton.transform);
        (trench.attackMenuButtonOpenSprite, trench.attackMenuButtonCloseSprite) = (Sprite("Menu Open"), Sprite("Menu Closed"));
        trench.attackMenuButton.GetComponent<Image>().sprite = trench.attackMenuButtonCloseSprite;
        trench.textMeshProFont = (TMP_FontAsset)ScriptableObject.CreateInstance(typeof(TMP_FontAsset));
        var zone = Zone("Battlefield Retreat Zone", x, 0.2f, typeof(TrenchRetreatBattlefield));
        zone.transform.SetParent(trench.transform);
        zone.SetActive(true);
        trench.gameObject.SetActive(true);
        return trench;
    }

    /// <summary>
    /// A trench with only its attack and lock buttons.
    /// </summary>
    public static TrenchNoAttackButton TrenchWithoutMenu(float x)
    {
        var trench = TrenchZone<TrenchNoAttackButton>("Trench Without Menu", x);
        trench.gameObject.SetActive(true);
        return trench;
    }

    /// <summary>
    /// An inactive player trench, two units wide, with its attack whistle, its attack and lock
    /// buttons and sprites, and the artillery strike it draws.
    /// </summary>
    static T TrenchZone<T>(string name, float x)
        where T : Component
    {
        var go = Zone(name, x, 2f, typeof(AudioSource));
        go.GetComponent<AudioSource>().clip = AudioClip.Create("Attack Whistle", 1f);
        var trench = go.AddComponent<T>();
        Wire(trench, ("attackButton", PressTo("Attack Button", () => trench.SendMessage("AttackButtonClicked"))), ("lockUnlockButton", PressTo("Lock Button", () => trench.SendMessage("LockUnlockClicked"))),
            ("lockedButtonSprite", Sprite("Locked")), ("unlockedButtonSprite", Sprite("Unlocked")), ("artilleryStrikeLaunch", LevelScene.Blast("Artillery Strike")));
        return trench;
    }

    /// <summary>
    /// The enemy's trench, two units wide, and the mortar firing from it every 5 seconds.
    /// </summary>
    public static TrenchEnemy EnemyTrench(float x)
    {
        UnityEngine.Object.FindObjectOfType<DigitalRuby.SoundManagerNamespace.AudioManager>().GameAndUserInterfaceSounds = new[] { Audio("Enemy Attack Whistle") };
        var mortar = Hidden("Trench Mortar", typeof(Animator));
        mortar.transform.position = new Vector3(x, 0f, 0f);
        Wire(mortar.AddComponent<MortarShooting>(), ("fireRate", 0.2f), ("minShootDist", 6f), ("maxShootDist", 7f), ("mortarStrike", LevelScene.Blast("Mortar Shell")), ("shootOffset", LevelScene.Child(mortar, "Barrel", -0.5f)));
        mortar.AddComponent<TrenchEnemyMortar>();
        mortar.SetActive(true);
        var trench = Zone("Enemy Trench", x, 2f, typeof(TrenchEnemy));
        trench.SetActive(true);
        return trench.GetComponent<TrenchEnemy>();
    }

    /// <summary>
    /// An inactive trigger as high as the field and width wide at x.
    /// </summary>
    static GameObject Zone(string name, float x, float width, Type component)
    {
        var go = Hidden(name, component);
        go.transform.position = new Vector3(x, 0f, 0f);
        var box = go.AddComponent<BoxCollider2D>();
        (box.isTrigger, box.size) = (true, new Vector2(width, 10f));
        return go;
    }
}
