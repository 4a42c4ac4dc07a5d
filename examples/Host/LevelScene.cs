// Builds a campaign level's objects (scene 1) as the scene holds them, through the game's classes only.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

public class Level
{
    public GameManager GameManager;
    public OnlineCreativeMode Online;
    public MoneyManager Money;
    public UnitID Rifleman, Expensive, Locked;
    public EnemyGameHandler Enemies;
    public Health[] StartEnemies;
    public Health Soldier;
    public EnemyCollisionWin Line;
    public ParticleSystem DeathEffect;
    public BattleStatistics Battle;
    public GameStatistics Totals;
}

public static class LevelScene
{
    public static Level Build()
    {
        var level = new Level();
        level.GameManager = Add<GameManager>("Game Manager", g =>
        {
            g.pauseMenu = Hidden("Pause Menu");
            g.pauseMenu.AddComponent<PauseMenu>().animator = g.pauseMenu.AddComponent<Animator>();
            g.nextLevelMenu = Hidden("Next Level Menu");
            g.unlockNewUnit = true;
            g.unlockedUnitUI = Hidden("New Unit");
            g.unlockedUnitButton = Hidden("New Unit Button");
            g.nextSceneLoad = 2;
            g.SoundButton = new GameObject("Sound Button").AddComponent<Image>();
            g.soundButtonNormal = Sprite("");
            g.soundButtonMuted = Sprite("");
        });
        level.GameManager.gameObject.AddComponent<WinLose>();
        Infantry();
        level.Online = Make<OnlineCreativeMode>("OnlineCreativeMode");
        Make<GameSceneLoader>("GameSceneLoader");
        Add<LoadingScreen>("Loading Screen", l =>
        {
            l.loadingScreen = l.gameObject;
            l.loadingBar = new GameObject("Loading Bar").AddComponent<Image>();
            l.progressTxt = new GameObject("Loading Progress").AddComponent<Text>();
        });
        level.Money = MoneyManager();
        Add<SoldierSpawner>("SoldierSpawner", s =>
        {
            s.transform.position = new Vector3(-9f, 0f, 0f);
            s.units = new[] { Prefab(Soldier("Soldier", "Player", null)) };
            (s.minY, s.maxY) = (-2f, 2f);
        });
        level.Rifleman = UnitButton("Rifleman Button", 15, true);
        level.Rifleman.amountOfUnitsToSpawn = 2;
        level.Expensive = UnitButton("Tank Button", 100, true);
        level.Locked = UnitButton("Gas Button", 5, false);

        // The pooled death effect that DeathFade swaps in for its own.
        level.DeathEffect = new GameObject("Enemy Death FX").AddComponent<ParticleSystem>();
        level.DeathEffect.gameObject.SetActive(false);
        ParticleFX.Pools.Clear();
        ParticleFX.Pools.Add(new ParticleFX.Pool());
        ParticleFX.Pools[0].Items.Add(level.DeathEffect);

        level.Enemies = Add<EnemyGameHandler>("EnemyGameHandler", h =>
        {
            h.transform.position = new Vector3(12f, 0f, 0f);
            h.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1f, 4f);
            h.enemySoldiers = new[] { Prefab(Soldier("Rifleman", "Enemy", typeof(DeathFade))), Prefab(Unit("Tank", "Enemy", 4, typeof(DeathFireFade))) };
            h.unitsName = new[] { "Infantry", "Light Tank" };
            h.includeSoldier = new[] { true, false };
            h.timeBeforeFirstSpawn = new[] { 3, 2 };
            h.spawnRate = new[] { 6f, 3f };
            h.soldiersToSpawnPerWaveMin = new[] { 2, 1 };
            h.soldiersToSpawnPerWaveMax = new[] { 3, 1 };
        });
        level.StartEnemies = new[]
        {
            Place(Soldier("Rifleman", "Enemy", typeof(DeathFade)), 8f),
            Place(Unit("Tank", "Enemy", 4, typeof(DeathFireFade)), 9f),
            Place(Unit("Gas Bomb", "Enemy", 3, typeof(GasDeathFade)), 10f),
        };
        level.Soldier = Place(Soldier("Soldier", "Player", null), -8f);

        level.Line = Add<EnemyCollisionWin>("Defended Line", l =>
        {
            l.transform.position = new Vector3(-10f, 0f, 0f);
            var box = l.gameObject.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            box.size = new Vector2(1f, 10f);
            var audio = l.gameObject.AddComponent<AudioSource>();
            audio.playOnAwake = false;
            audio.clip = AudioClip.Create("Lost", 2f);
            l.LostGameMenu = Hidden("Lost Menu");
            l.pauseMenuOnlineCreative = Hidden("Pause Menu Online Creative");
        });
        level.Battle = Add<BattleStatistics>("BattleStatistics", b => SetTexts(b));
        level.Totals = Add<GameStatistics>("GameStatistics", t =>
        {
            SetTexts(t);
            t.statisticsPanel = Hidden("Statistics Panel");
        });
        AdScene.Build(level.GameManager);
        return level;
    }

    public static MoneyManager MoneyManager() => Add<MoneyManager>("MoneyManager", m =>
    {
        m.fundsRate = 10;
        m.fundsRepeat = 5f;
        m.fundsText = new GameObject("Funds Text").AddComponent<Text>();
    });

    public static UnitID UnitButton(string name, int price, bool included) => Add<UnitID>(name, u =>
    {
        u.gameObject.AddComponent<Image>();
        u.unitPrice = price;
        u.includeUnit = included;
        u.normalUnitSprite = Sprite("");
        u.cantAffordUnitSprite = Sprite("");
        u.lockedUnitSprite = Sprite("");
    });

    /// <summary>
    /// What the soldiers look up: the sounds their guns play, and the shoot key.
    /// </summary>
    public static void Infantry()
    {
        Add<AudioManager>("AudioManager", a => a.sounds = new[] { Audio("Rifle") });
        Add<DigitalRuby.SoundManagerNamespace.AudioManager>("SoundManager", a => a.GunSounds = new[] { Audio("Enemy Rifle") });
        Add<PlayerManager>("PlayerManager", p => p.shootKey = KeyCode.Space);
    }

    /// <summary>
    /// A rifleman of either side (tag Player or Enemy, inactive until placed): it walks toward the
    /// other side, stops to fire at what comes within its range, and dies into its body.
    /// </summary>
    public static GameObject Soldier(string name, string tag, Type deathFade)
    {
        var go = Unit(name, tag, 0, deathFade);
        go.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 5f);
        var offset = new GameObject("Shoot Offset").transform;
        offset.SetParent(go.transform);
        var bullets = new GameObject("Bullets").AddComponent<ParticleSystem>();
        bullets.transform.SetParent(go.transform);
        Wire(go.GetComponent<Health>(), ("deadSoldier", Prefab(Hidden("Dead " + name))), ("deadSoldierGas", Prefab(Hidden("Gassed " + name, typeof(GasDeathFade)))),
            ("deadSoldierRetreat", Prefab(Hidden("Fallen " + name))), ("soldierOnFire", Prefab(Hidden("Burning " + name))));
        var speed = new (string, object)[] { ("minMoveSpeed", 0.5f), ("maxMoveSpeed", 0.7f) };
        var gun = new (string, object)[] { ("fireRate", 1f), ("damage", 20), ("minShootDist", 3f), ("maxShootDist", 4f), ("shootOffset", offset), ("bulletPS", bullets) };
        if (tag == "Player")
        {
            Wire(go.AddComponent<Movement>(), speed);
            Wire(go.AddComponent<Shooting>(), gun);
        }
        else
        {
            Wire(go.AddComponent<EnemyMovement>(), speed);
            Wire(go.AddComponent<EnemyShooting>(), gun);
        }
        return go;
    }

    /// <summary>
    /// A unit with 100 health, a body, an animator and the effect child that Health's IFrames
    /// switch on, on its side's layer.
    /// </summary>
    public static GameObject Unit(string name, string tag, int unitType, Type deathFade)
    {
        var go = Hidden(name, typeof(Animator), typeof(SpriteRenderer));
        go.tag = tag;
        go.layer = LayerMask.NameToLayer(tag);
        new GameObject("Smoke", typeof(ParticleSystem)).transform.SetParent(go.transform);
        var health = go.AddComponent<Health>();
        health.attackMenuSoldierValue = unitType;
        Wire(health, ("_maxHealth", 100f));
        if (tag == "Enemy")
        {
            go.AddComponent<EnemyAILogic>();
        }
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        if (deathFade == typeof(DeathFade))
        {
            Wire(go.AddComponent<DeathFade>(), ("_deathParticle", go.GetComponentInChildren<ParticleSystem>(true)));
        }
        else if (deathFade != null)
        {
            go.AddComponent(deathFade);
        }
        return go;
    }

    static Health Place(GameObject go, float x)
    {
        go.transform.position = new Vector3(x, 0f, 0f);
        go.SetActive(true);
        return go.GetComponent<Health>();
    }

    static void SetTexts(Component c)
    {
        foreach (var field in new[] { "unitsTextUI", "unitsKilledTextUI", "unitsLostTextUI", "moneySpentTextUI", "timePlayedTextUI" })
        {
            Wire(c, (field, new GameObject(field).AddComponent<TextMeshProUGUI>()));
        }
    }
}
