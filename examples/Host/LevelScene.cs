// Builds a campaign level's objects (scene 1) as the scene holds them, through the game's classes only.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Scenes;

public class Level
{
    public GameManager GameManager;
    public OnlineCreativeMode Online;
    public MoneyManager Money;
    public UnitID Rifleman, Expensive, Locked;
    public UnitID[] Buttons;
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
    /// <summary>
    /// Campaign level N stands at build index N; the last one's next scene is the menu.
    /// </summary>
    public static Level Build()
    {
        int scene = SceneManager.GetActiveScene().buildIndex;
        var level = new Level();
        level.GameManager = Add<GameManager>("Game Manager", g =>
        {
            g.pauseMenu = Hidden("Pause Menu");
            g.pauseMenu.AddComponent<PauseMenu>().animator = g.pauseMenu.AddComponent<Animator>();
            g.nextLevelMenu = Hidden("Next Level Menu");
            g.unlockNewUnit = true;
            g.unlockedUnitUI = Hidden("New Unit");
            g.unlockedUnitButton = Hidden("New Unit Button");
            g.nextSceneLoad = scene < Levels.MAX_LEVELS ? scene + 1 : 0;
            // The enemy shells the trenches from level 3 on.
            g.enemyArtilleryActivated = scene >= 3;
            g.SoundButton = new GameObject("Sound Button").AddComponent<Image>();
            g.soundButtonNormal = Sprite("");
            g.soundButtonMuted = Sprite("");
        });
        level.GameManager.gameObject.AddComponent<WinLose>();
        // The level data sits on the object that SaveLoadSlot finds as "GameManager"; AdManagerUI finds "Game Manager".
        Wire(new GameObject("GameManager").AddComponent<GameDataManager>(), ("health", 100), ("currentLevelNumber", scene), ("healthUIs", new[] { Hidden("Light Health UI") }));
        Infantry();
        HeavyScene.Battlefield();
        level.Online = Make<OnlineCreativeMode>("OnlineCreativeMode");
        Make<GameSceneLoader>("GameSceneLoader");
        Add<LoadingScreen>("Loading Screen", l =>
        {
            l.loadingScreen = l.gameObject;
            l.loadingBar = new GameObject("Loading Bar").AddComponent<Image>();
            l.progressTxt = new GameObject("Loading Progress").AddComponent<Text>();
        });
        // A user level (the menu's creative setup) holds the editor, and its enemies wait for Play.
        bool userLevel = PlayerPrefs.GetInt("UserCreatedLevels") == 1;
        if (userLevel)
        {
            EditorScene.Build();
        }
        // The camera looks up the editor, so it comes after it.
        Camera(1f);
        level.Money = MoneyManager();
        Add<SoldierSpawner>("SoldierSpawner", s =>
        {
            s.transform.position = new Vector3(-9f, 0f, 0f);
            s.units = new[] { Soldier("Soldier", "Player", null), HeavyScene.Tank("Player"), HeavyScene.Gas("Player"), Flamethrower("Player"),
                Grenadier("Player"), Bayonet(), MineLayer("Player") }.Select(Prefab).ToArray();
            (s.minY, s.maxY) = (-2f, 2f);
        });
        level.Buttons = new[] { ("Rifleman", 15, 2), ("Tank", 100, 1), ("Gas", 5, 1), ("Flamethrower", 20, 1), ("Grenadier", 20, 1), ("Bayonet", 10, 1), ("Mine Layer", 25, 1) }
            .Select((b, id) => UnitButton(b.Item1 + " Button", b.Item2, b.Item1 != "Gas", id, b.Item3)).ToArray();
        (level.Rifleman, level.Expensive, level.Locked) = (level.Buttons[0], level.Buttons[1], level.Buttons[2]);

        // The pooled death effect that DeathFade swaps in for its own.
        level.DeathEffect = new GameObject("Enemy Death FX").AddComponent<ParticleSystem>();
        level.DeathEffect.gameObject.SetActive(false);
        ParticleFX.Pools.Clear();
        ParticleFX.Pools.Add(new ParticleFX.Pool());
        ParticleFX.Pools[0].Items.Add(level.DeathEffect);

        if (PlayerPrefs.GetInt("CampaignSelection") is 5 or 6)
        {
            SurvivalScene.Build();
            AdScene.Build(level.GameManager);
            return level;
        }
        level.Enemies = Add<EnemyGameHandler>("EnemyGameHandler", h =>
        {
            h.transform.position = new Vector3(12f, 0f, 0f);
            h.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1f, 4f);
            h.enemySoldiers = new[] { Soldier("Rifleman", "Enemy", typeof(DeathFade)), HeavyScene.Tank("Enemy"), Flamethrower("Enemy") }.Select(Prefab).ToArray();
            h.unitsName = new[] { "Infantry", "Light Tank", "Flame Infantry" };
            h.includeSoldier = new[] { true, true, true };
            // Waves sized as a first campaign level's: a rifleman every 30 s from 10 s, a
            // flamethrower every minute from 60 s, a tank every two minutes from 150 s.
            h.timeBeforeFirstSpawn = new[] { 10, 150, 60 };
            h.spawnRate = new[] { 30f, 120f, 60f };
            h.soldiersToSpawnPerWaveMin = new[] { 1, 1, 1 };
            h.soldiersToSpawnPerWaveMax = new[] { 1, 1, 1 };
            h.enabled = !userLevel;
        });
        // A campaign level starts with its enemies, boss, soldier and sentry in place (the gas bomb's
        // cloud short of the spawn point at 12); a user level holds what the player places.
        if (!userLevel)
        {
            level.StartEnemies = new[]
            {
                Place(Soldier("Rifleman", "Enemy", typeof(DeathFade)), 8f),
                Place(HeavyScene.Tank("Enemy"), 9f),
                Place(HeavyScene.GasBomb(), 8f),
            };
            level.StartEnemies[1].IsBoss = true;
            level.Soldier = Place(Soldier("Soldier", "Player", null), -8f);
            level.Buttons = level.Buttons.Concat(HeavyScene.Build(level.Enemies)).ToArray();
            // In front of the enemy's trench, where its line of fire meets the player's advance.
            Sentry().transform.position = new Vector3(2.5f, 0f, 0f);
        }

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
        level.Battle = Add<BattleStatistics>("BattleStatistics", b => SetTexts(b, b.transform));
        level.Totals = Add<GameStatistics>("GameStatistics", t =>
        {
            t.statisticsPanel = Hidden("Statistics Panel");
            SetTexts(t, t.statisticsPanel.transform);
        });
        OnlineScene.Pause(level);
        AdScene.Build(level.GameManager);
        Interface(level, TrenchScene.Build());
        return level;
    }

    public static MoneyManager MoneyManager() => Add<MoneyManager>("MoneyManager", m =>
    {
        m.fundsRate = 10;
        m.fundsRepeat = 5f;
        m.fundsText = new GameObject("Funds Text").AddComponent<Text>();
    });

    /// <summary>
    /// A unit button that buys amount units of the spawner's unit number id.
    /// </summary>
    public static UnitID UnitButton(string name, int price, bool included, int id, int amount) => Add<UnitID>(name, u =>
    {
        u.gameObject.AddComponent<Image>();
        u.unitPrice = price;
        u.includeUnit = included;
        (u.UnitIdentification, u.amountOfUnitsToSpawn) = (id, amount);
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
        var go = Walker(name, tag, 0, deathFade);
        var bullets = Child(go, "Bullets", 0f).gameObject.AddComponent<ParticleSystem>();
        var gun = new (string, object)[] { ("fireRate", 1f), ("damage", 20), ("minShootDist", 3f), ("maxShootDist", 4f), ("shootOffset", Child(go, "Shoot Offset", 0f)), ("bulletPS", bullets) };
        Wire(tag == "Player" ? go.AddComponent<Shooting>() : (Component)go.AddComponent<EnemyShooting>(), gun);
        return go;
    }

    /// <summary>
    /// A soldier of either side that walks toward the other side at a speed between 0.5 and 0.7
    /// and dies into its plain, gassed, fallen or burning body; its weapon is added to it.
    /// </summary>
    public static GameObject Walker(string name, string tag, int unitType, Type deathFade)
    {
        var go = Unit(name, tag, unitType, deathFade);
        go.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 5f);
        var burning = Hidden("Burning " + name, typeof(SpriteRenderer));
        Wire(burning.AddComponent<OnFire>(), ("minMoveSpeed", 2f), ("maxMoveSpeed", 3f), ("deadSoldierOnFire", Prefab(Hidden("Burned " + name))));
        Wire(go.GetComponent<Health>(), ("deadSoldier", Prefab(Hidden("Dead " + name))), ("deadSoldierGas", Prefab(Hidden("Gassed " + name, typeof(SpriteRenderer), typeof(GasDeathFade)))),
            ("deadSoldierRetreat", Prefab(Hidden("Fallen " + name))), ("soldierOnFire", Prefab(burning)));
        var speed = new (string, object)[] { ("minMoveSpeed", 0.5f), ("maxMoveSpeed", 0.7f) };
        Wire(tag == "Player" ? go.AddComponent<Movement>() : (Component)go.AddComponent<EnemyMovement>(), speed);
        return go;
    }

    /// <summary>
    /// A flamethrower of either side: it sets on fire what comes within 4 to 5 units ahead. Its flame
    /// burns the other side's units 2 to 5.5 units ahead of the nozzle, past the soldiers just in
    /// front of it, and is gone after half a second.
    /// </summary>
    public static GameObject Flamethrower(string tag)
    {
        var go = Walker(tag + " Flamethrower", tag, 3, tag == "Enemy" ? typeof(DeathFade) : null);
        var fire = HeavyScene.Spent(Hidden(tag + " Flame"), 0.5f);
        (fire.tag, fire.layer) = ("Flamethrower", LayerMask.NameToLayer(tag + " Flame"));
        var reach = fire.AddComponent<BoxCollider2D>();
        (reach.isTrigger, reach.size, reach.offset) = (true, new Vector2(3.5f, 1f), new Vector2(tag == "Player" ? 3.75f : -3.75f, 0f));
        var flame = new (string, object)[] { ("fireRate", 0.5f), ("minShootDist", 4f), ("maxShootDist", 5f), ("shootOffset", Child(go, "Nozzle", tag == "Player" ? 0.6f : -0.6f)),
            ("flameThrowerPS", Child(go, "Flame PS", 0f).gameObject.AddComponent<ParticleSystem>()), ("flameThrowerDamageEffectAndSound", Prefab(fire)) };
        Wire(tag == "Player" ? go.AddComponent<FlamethrowerShooting>() : (Component)go.AddComponent<FlamethrowerShootingEnemy>(), flame);
        return go;
    }

    /// <summary>
    /// A rifleman who also throws a grenade every 2 to 3 seconds; the grenade flies a second and
    /// explodes.
    /// </summary>
    public static GameObject Grenadier(string tag)
    {
        var go = Soldier(tag + " Grenadier", tag, null);
        var grenade = Hidden("Grenade", typeof(Rigidbody2D), typeof(Grenade));
        (grenade.GetComponent<Rigidbody2D>().velocity, grenade.GetComponent<Rigidbody2D>().gravityScale) = (new Vector2(tag == "Player" ? 4f : -4f, 0f), 0f);
        Wire(grenade.GetComponent<Grenade>(), ("grenadeExplosion", Blast("Grenade Blast")));
        Wire(go.AddComponent<GrenadeThrow>(), ("grenade", Prefab(grenade)), ("grenadeSpawnPoint", Child(go, "Hand", tag == "Player" ? 0.5f : -0.5f)),
            ("grenadeThrowMinSec", 2f), ("grenadeThrowMaxSec", 3f));
        return go;
    }

    /// <summary>
    /// A player soldier with a bayonet: it strikes, and screams, at an enemy within 4 units ahead.
    /// </summary>
    public static GameObject Bayonet()
    {
        var go = Walker("Bayonet", "Player", 1, null);
        var arm = Child(go, "Bayonet Arm", 0f).gameObject;
        arm.AddComponent<AudioSource>().clip = AudioClip.Create("Scream", 0.5f);
        arm.AddComponent<Animator>();
        Wire(arm.AddComponent<MeleeAttack>(), ("layerMaskTargetName", "Enemy"), ("damage", 30), ("moveSpeed", 2f));
        return go;
    }

    /// <summary>
    /// A soldier who walks toward the other side and plants mines that go off under its opponents.
    /// </summary>
    public static GameObject MineLayer(string tag)
    {
        var go = Unit(tag + " Mine Layer", tag, 3, null);
        var mine = Hidden("Mine", typeof(BoxCollider2D), typeof(Landmine));
        mine.GetComponent<BoxCollider2D>().isTrigger = true;
        Wire(mine.GetComponent<Landmine>(), ("targetMask", tag == "Player" ? "Enemy" : "Player"), ("LandmineExplosion", Blast("Mine Blast")));
        Wire(go.AddComponent<LandmineSoldier>(), ("direction", tag == "Player" ? Vector2.right : Vector2.left), ("isPlayer", tag == "Player"),
            ("mine", Prefab(mine)), ("mineSpawnPoint", Child(go, "Hand", 0.5f)));
        return go;
    }

    /// <summary>
    /// An explosion that hurts by 30 what is within a unit of it, spent after a second.
    /// </summary>
    public static GameObject Blast(string name)
    {
        var blast = Hidden(name, typeof(Explosion), typeof(TrashCollector02));
        blast.GetComponent<TrashCollector02>().timeBeforeDestroy = 1f;
        blast.AddComponent<CircleCollider2D>().isTrigger = true;
        blast.GetComponent<CircleCollider2D>().radius = 1f;
        blast.GetComponent<Explosion>().damage = 30;
        return Prefab(blast);
    }

    /// <summary>
    /// An enemy sentry whose gun fires to the left at the player within 20 degrees, taking the
    /// player's health, with its health bar and the footsteps it stops while firing. It is hit on
    /// the enemy's layer and dies into its body.
    /// </summary>
    public static GameObject Sentry()
    {
        if (GameObject.Find("FootstepsSound") == null)
        {
            Audio("FootstepsSound");
        }
        var sentry = Unit("Sentry", "Enemy", 0, null);
        sentry.tag = "Enemies";
        sentry.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 5f);
        var body = Prefab(Hidden("Dead Sentry"));
        Wire(sentry.GetComponent<Health>(), ("deadSoldier", body), ("deadSoldierGas", body), ("soldierOnFire", body));
        sentry.AddComponent<SentryMovement>();
        var gun = Child(sentry, "Gun", 0f).gameObject;
        gun.AddComponent<Animator>();
        var muzzle = Child(gun, "Muzzle", -0.6f);
        muzzle.up = Vector3.right;
        Wire(gun.AddComponent<SentryShooting>(), ("fireRate", 2f), ("damage", 5), ("shootOffset", muzzle));
        Wire(Child(sentry, "Bar", 0f).gameObject.AddComponent<SentryHealthbar>(), ("numbToDivideHealthBy", 2), ("healthBarImg", new GameObject("Bar Image").AddComponent<Image>()));
        sentry.SetActive(true);
        return sentry;
    }

    /// <summary>
    /// The main camera, dragged between its limits, the campaign's zones that move it when a soldier
    /// enters them (a user level has none), and the event system that tells when the pointer is over
    /// the interface.
    /// </summary>
    public static CameraController Camera(float x)
    {
        Make<EventSystem>("EventSystem");
        var controller = Add<CameraController>("Main Camera", c =>
        {
            c.gameObject.AddComponent<Camera>();
            c.tag = "MainCamera";
            c.transform.position = new Vector3(x, 0f, -10f);
        });
        if (UnityEngine.Object.FindObjectOfType<CustomLevelManager>() != null)
        {
            return controller;
        }
        foreach (var (zone, at, to) in new[] { (typeof(MoveCameraLeft), -6f, 0.8f), (typeof(MoveCameraRight), 4f, 5f) })
        {
            var go = Hidden(zone.Name, zone);
            go.transform.position = new Vector3(at, 0f, 0f);
            go.AddComponent<BoxCollider2D>().isTrigger = true;
            Wire(go.GetComponent(zone), ("Camera", new GameObject(zone.Name + " Target") { transform = { position = new Vector3(to, 0f, 0f) } }));
            go.SetActive(true);
        }
        return controller;
    }

    /// <summary>
    /// The host's part for the animation events that no clip fires here: a throw clip spawns its
    /// grenade, a bayonet strike lands its blow and a mortar's firing clip plays its sound and fires
    /// its shell.
    /// </summary>
    public static void PlayClips()
    {
        foreach (var mortar in UnityEngine.Object.FindObjectsOfType<Animator>().Where(a => a.GetBool("FireMortar")))
        {
            mortar.ResetTrigger("FireMortar");
            mortar.SendMessage("MortarBulletPS");
            mortar.SendMessage("WaitBeforeFiringMortar");
        }
        foreach (var thrower in UnityEngine.Object.FindObjectsOfType<GrenadeThrow>().Where(t => t.GetComponent<Animator>().GetBool("ThrowGrenade")))
        {
            thrower.GetComponent<Animator>().ResetTrigger("ThrowGrenade");
            thrower.SendMessage("SpawnGrenade");
        }
        foreach (var melee in UnityEngine.Object.FindObjectsOfType<MeleeAttack>().Where(m => m.GetComponent<Animator>().GetBool("IsAttacking")))
        {
            melee.GiveDamage();
        }
    }

    public static Transform Child(GameObject parent, string name, float x)
    {
        var t = new GameObject(name).transform;
        t.SetParent(parent.transform);
        t.localPosition = new Vector3(x, 0f, 0f);
        return t;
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
            // Melee blows land through Entity and read the target's health through EnemyAI.
            go.AddComponent<EnemyAILogic>();
            go.AddComponent<Entity>();
            go.AddComponent<EnemyAI>();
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

    /// <summary>
    /// The level's interface under its canvas (the trench's buttons, the battle's statistics and the
    /// ad countdown among it), with the cinematic-mode button that hides and shows it and the
    /// statistics window that shows the totals and closes through its CloseWindowBtn; the
    /// background follows the camera.
    /// </summary>
    static void Interface(Level level, Trench trench)
    {
        var canvas = Make<Canvas>("Canvas");
        var window = Add<CloseWindowBtn>("Statistics Button", w => w.objectToSetInactive = level.Totals.statisticsPanel);
        Button(window.gameObject).onClick.AddListener(window.OpenBtn);
        window.GetComponent<Button>().onClick.AddListener(level.Totals.DisplayStatistics);
        PressTo("Close Button", window.CloseBtn).transform.SetParent(level.Totals.statisticsPanel.transform);
        var cinematic = Make<CinematicModeBtn>("Cinematic Mode Button", ("turnedOn", Sprite("Cinematic On")), ("turnedOff", Sprite("Cinematic Off")));
        Button(cinematic.gameObject).onClick.AddListener(cinematic.CinematicModeBtnClicked);
        var g = level.GameManager;
        foreach (var element in level.Buttons.Select(b => b.gameObject).Concat(new[] { level.Money.fundsText.gameObject, g.SoundButton.gameObject, g.adButton.gameObject, g.pauseMenu,
            g.nextLevelMenu, level.Line.LostGameMenu, level.Totals.statisticsPanel, window.gameObject, cinematic.gameObject, level.Battle.gameObject, UI.AmmoText.gameObject,
            GameObject.Find("Ad Countdown Bar"), trench.attackMenuButton, trench.attackButton, trench.lockUnlockButton, trench.retreatButton }).Concat(trench.attackMenuSoldierButtons))
        {
            element.transform.SetParent(canvas.transform);
        }
        Add<FollowCamera>("Background", b => b.gameObject.AddComponent<SpriteRenderer>());
    }

    static Health Place(GameObject go, float x)
    {
        go.transform.position = new Vector3(x, 0f, 0f);
        go.SetActive(true);
        return go.GetComponent<Health>();
    }

    static void SetTexts(Component c, Transform parent)
    {
        foreach (var field in new[] { "unitsTextUI", "unitsKilledTextUI", "unitsLostTextUI", "moneySpentTextUI", "timePlayedTextUI" })
        {
            var text = new GameObject(field).AddComponent<TextMeshProUGUI>();
            text.transform.SetParent(parent);
            Wire(c, (field, text));
        }
    }
}
