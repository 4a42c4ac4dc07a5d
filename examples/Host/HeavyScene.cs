// Builds a level's heavy units and battlefield effects (tanks, bunkers, mortars, trucks, flares
// calling artillery, gas, explosions and what cleans up after them), through the game's classes only.
using System;
using System.Linq;
using UnityEngine;
using static LevelScene;
using static Scenes;

public static class HeavyScene
{
    /// <summary>
    /// The campaign level's heavy side: a bunker on each side, the mortar and truck buttons, enemy mortars, trucks and flares in the waves (a mortar
    /// every 90 s from 180 s, a truck every 120 s from 200 s, a flare every minute from 120 s), the field's far edge and the ghost. Returns the new unit buttons.
    /// </summary>
    public static UnitID[] Build(EnemyGameHandler enemies)
    {
        Bunker("Enemy", 6f);
        Bunker("Player", -7f);

        var spawner = UnityEngine.Object.FindObjectOfType<SoldierSpawner>();
        int first = spawner.units.Length;
        spawner.units = spawner.units.Concat(new[] { Mortar("Player"), Truck("Player", spawner.units[0]) }.Select(Prefab)).ToArray();
        var buttons = new[] { UnitButton("Mortar Button", 30, true, first, 1), UnitButton("Truck Button", 40, true, first + 1, 1) };

        enemies.enemySoldiers = With(enemies.enemySoldiers, Prefab(Mortar("Enemy")), Prefab(Truck("Enemy", enemies.enemySoldiers[0])), Flare());
        enemies.unitsName = With(enemies.unitsName, "Mortar", "Truck", "Flare");
        enemies.includeSoldier = With(enemies.includeSoldier, true, true, true);
        enemies.timeBeforeFirstSpawn = With(enemies.timeBeforeFirstSpawn, 180, 200, 120);
        enemies.spawnRate = With(enemies.spawnRate, 90f, 120f, 60f);
        enemies.soldiersToSpawnPerWaveMin = With(enemies.soldiersToSpawnPerWaveMin, 1, 1, 1);
        enemies.soldiersToSpawnPerWaveMax = With(enemies.soldiersToSpawnPerWaveMax, 1, 1, 1);

        Edge(15f);
        Ghost();
        return buttons;
    }

    /// <summary>
    /// The field's far edge at x: it removes the player's units that walk off the field, but not tanks.
    /// </summary>
    public static DestroyOnTrigger Edge(float x) => Add<DestroyOnTrigger>("Field Edge", e =>
    {
        e.transform.position = new Vector3(x, 0f, 0f);
        e.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        e.GetComponent<BoxCollider2D>().size = new Vector2(1f, 10f);
        e.layer = LayerMask.NameToLayer("Player");
    });

    /// <summary>
    /// A ghost that drifts at a unit a second between random points on the screen.
    /// </summary>
    public static GhostHalloweenMovement Ghost() => Add<GhostHalloweenMovement>("Ghost", g => Wire(g, ("_speed", 1f)).gameObject.AddComponent<SpriteRenderer>());

    static T[] With<T>(T[] items, params T[] more) => items.Concat(more).ToArray();

    /// <summary>
    /// What the heavy units look up: the shared battlefield source with the mortar's firing clip,
    /// the artillery explosion sound and the ammo display.
    /// </summary>
    public static void Battlefield()
    {
        var battlefield = AudioManager.BattlefieldAudioManager;
        battlefield.battlefieldAudioData.audioSource = Audio("Battlefield Audio");
        battlefield.MortarFiringAudioClip = AudioClip.Create("Mortar Firing", 1f);
        UnityEngine.Object.FindObjectOfType<DigitalRuby.SoundManagerNamespace.AudioManager>().ArtilleryExplosionSounds = new[] { Audio("Artillery Explosion") };
        UI.AmmoText = Text("Tank Ammo");
    }

    /// <summary>
    /// A tank of either side: it drives toward the other side, stops for what comes within 4 to 5
    /// units, fires its machine gun 4 times a second for 5 and its cannon every 2 seconds for 40,
    /// and shows its damage on its sprite and health bar.
    /// </summary>
    public static GameObject Tank(string tag)
    {
        bool player = tag == "Player";
        var go = Vehicle("Tank", tag, 4, player ? null : typeof(DeathFireFade));
        float ahead = player ? 1f : -1f;
        var guns = new (string, object)[] { ("machinegunFireRate", 4f), ("machinegunDamage", 5), ("tankGunFireRate", 0.5f), ("tankGunDamage", 40), ("minShootDist", 4f), ("maxShootDist", 5f),
            ("shootOffset", Child(go, "Gun", 0.6f * ahead)), ("machinegunFireAnimation", Effect(go, "Machine Gun Fire")), ("tankCannonFireAnimation", Effect(go, "Cannon Flash")),
            ("tankcannonHitOffset", Child(go, "Cannon Hit", 4.5f * ahead)), ("ArtilleryExplosion01", ArtilleryBlast("Cannon Explosion", 0)) };
        Wire(player ? go.AddComponent<TankShooting>() : (Component)go.AddComponent<EnemyTankShooting>(), guns);
        Wire(player ? go.AddComponent<TankMovement>() : (Component)go.AddComponent<EnemyTankMovement>(), ("minMoveSpeed", 0.4f), ("maxMoveSpeed", 0.6f));
        Wire(go.AddComponent<TankDamage>(), ("tankDamageSprites", new[] { Sprite("Tank Damaged"), Sprite("Tank Wrecked") }), ("tankDamage", new[] { 60, 30 }),
            ("numbToDivideHealthBy", 1), ("healthBarImg", Bar(go)));
        return go;
    }

    /// <summary>
    /// A bunker of either side, placed at x: it fires twice a second for 10 at what comes within 4
    /// to 5 units, its sprite and bar show its 300 health, and at the end its dead bunker stands in
    /// its place.
    /// </summary>
    public static Health Bunker(string tag, float x)
    {
        var go = Vehicle(tag + " Bunker", tag, 0, null);
        go.tag = tag + "Bunker";
        go.transform.position = new Vector3(x, 0f, 0f);
        go.AddComponent<AudioSource>().clip = AudioClip.Create("Bunker Gun", 0.6f);
        go.GetComponent<AudioSource>().playOnAwake = false;
        Wire(go.GetComponent<Health>(), ("_maxHealth", 300f));
        Wire(go.AddComponent<BunkerShooting>(), ("fireRate", 2f), ("damage", 10), ("minShootDist", 4f), ("maxShootDist", 5f), ("shootOffset", Child(go, "Loophole", tag == "Player" ? 0.6f : -0.6f)),
            ("bulletParticleSystem", Prefab(Spent(Hidden("Bunker Bullets", typeof(ParticleSystem)), 0.5f))), ("machinegunFireAnimation", Effect(go, "Machine Gun Fire")));
        var dead = Hidden("Dead " + go.name, typeof(SpriteRenderer));
        dead.transform.position = go.transform.position;
        Wire(go.AddComponent<BunkerDamage>(), ("bunkerDamageSprites", new[] { Sprite("Bunker"), Sprite("Bunker Damaged"), Sprite("Bunker Ruined") }), ("healthBarImg", Bar(go)),
            ("numbToDivideHealthBy", 1), ("deadBunker", dead));
        go.SetActive(true);
        return go.GetComponent<Health>();
    }

    /// <summary>
    /// The player's gun bunker of the troop battles, with both sides' resources and the count of
    /// destroyed bunkers: its gun looks right for enemy troops passing within 3 units. The campaign
    /// level has no troops, and the bunker turns off Physics2D.queriesStartInColliders for every
    /// scene after it, so the level does not hold it.
    /// </summary>
    public static PlayerBunkerShooting BunkerPlayer()
    {
        Make<BattleCompletionManager>("BattleCompletionManager");
        Make<BattleCompletionStatsUI>("BattleCompletionStatsUI", ("bunkersDestroyedCountTxt", Text("Bunkers Destroyed")));
        Make<EnemyResourceManager>("EnemyResourceManager", ("currentPop", 100));
        return Add<PlayerBunkerShooting>("BunkerPlayer", b =>
        {
            b.tag = "PlayerBunker";
            b.gameObject.AddComponent<PlayerResourceManager>();
            (b.minShootDist, b.maxShootDist, b.damage) = (3f, 5f, 10);
            b.shootOffset = Child(b.gameObject, "Loophole", 0.6f);
            b.bulletParticleSystem = Effect(b.gameObject, "Bullets");
            b.machinegunFireAnimation = Effect(b.gameObject, "Machine Gun Fire");
        });
    }

    /// <summary>
    /// A mortar team of either side: it walks until an opponent is within 6 to 7 units and fires
    /// every 4 seconds; the shell lands a second later and explodes for 40 after 0.2 to 0.6 s.
    /// </summary>
    public static GameObject Mortar(string tag)
    {
        bool player = tag == "Player";
        var go = player ? Walker("Mortar", tag, 13, null) : Vehicle("Enemy Mortar", tag, 13, typeof(DeathFade));
        var shell = Hidden("Mortar Shell", typeof(MortarExplosionWaitTimer));
        Wire(shell.GetComponent<MortarExplosionWaitTimer>(), ("waitTimeMin", 0.2f), ("waitTimeMax", 0.6f), ("MortarExplosion", ArtilleryBlast("Mortar Explosion", 40)));
        var fire = new (string, object)[] { ("fireRate", 0.25f), ("minShootDist", 6f), ("maxShootDist", 7f), ("shootOffset", Child(go, "Tube", player ? 0.3f : -0.3f)), ("mortarStrike", Prefab(Spent(shell, 1f))) };
        Wire(player ? go.AddComponent<MortarShootingPlayer>() : (Component)go.AddComponent<MortarShooting>(), fire);
        if (!player)
        {
            Wire(go.AddComponent<MortarMovement>(), ("maxMoveSpeed", 0.5f));
        }
        return go;
    }

    /// <summary>
    /// A transport truck of either side: it drives at 1 to 1.5 until an opponent is within 5 to 6
    /// units ahead, stops and unloads three soldiers half a second apart.
    /// </summary>
    public static GameObject Truck(string tag, GameObject soldier)
    {
        bool player = tag == "Player";
        var go = Vehicle("Truck", tag, 19, player ? null : typeof(DeathFireFade));
        Wire(go.AddComponent<TransportTruck>(), ("direction", player ? Vector2.right : Vector2.left), ("layerMaskTargetName", player ? "Enemy" : "Player"), ("minMoveSpeed", 1f),
            ("maxMoveSpeed", 1.5f), ("minStopDist", 5f), ("maxStopDist", 6f), ("soldierGO", soldier), ("spawnAmount", 3), ("waitTime", 0.5f));
        return go;
    }

    /// <summary>
    /// An enemy flare: it flies left for a second, lands, and 3 seconds later calls 1 to 3 artillery
    /// strikes. Each strike plays its sound, marks its target, hurts the grounded units inside it
    /// for a second and a half and leaves a crater.
    /// </summary>
    public static GameObject Flare()
    {
        var flare = Hidden("Flare", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Rigidbody), typeof(Flare));
        (flare.GetComponent<Rigidbody2D>().velocity, flare.GetComponent<Rigidbody2D>().gravityScale) = (new Vector2(-10f, 0f), 0f);
        flare.GetComponent<Rigidbody>().useGravity = false;

        var strike = Hidden("Artillery Strike", typeof(Artillery));
        strike.AddComponent<BoxCollider2D>().isTrigger = true;
        strike.GetComponent<BoxCollider2D>().size = new Vector2(2f, 6f);
        strike.AddComponent<AudioSource>().clip = AudioClip.Create("Artillery Strike", 2f);
        strike.GetComponent<AudioSource>().playOnAwake = false;
        Child(strike, "Target Marker", 0f).gameObject.AddComponent<SpriteRenderer>().gameObject.AddComponent<TargetSpriteFade>();

        var crater = Hidden("Crater", typeof(TrashCollector));
        var looks = new[] { "Shallow Crater", "Deep Crater" }.Select(name => Effect(crater, name).AddComponent<SpriteRenderer>().gameObject).ToArray();
        Wire(crater.GetComponent<TrashCollector>(), ("destroyTime", 10f), ("bombcraters", looks), ("randomRangeMinSize", 0.8f), ("randomRangeMaxSize", 1.2f));
        Wire(strike.GetComponent<Artillery>(), ("damage", 10), ("artilleryCrater", Prefab(crater)), ("artilleryCraterSpawnPoint", Child(strike, "Crater Point", 0f)));
        Wire(flare.GetComponent<Flare>(), ("timer", 3f), ("artilleryStrikeMinAmount", 1), ("artilleryStrikeMaxAmount", 3), ("artilleryStrike", Prefab(Spent(strike, 1.5f))));
        return Prefab(flare);
    }

    /// <summary>
    /// A visible gas cloud that drifts from the tag's side toward the other and gasses the other side's
    /// units that it reaches, by its chance table at mortality rate 6.
    /// </summary>
    public static GameObject Gas(string tag)
    {
        var gas = Hidden("Gas Attack", typeof(GasAttack), typeof(Rigidbody2D), typeof(SpriteRenderer));
        gas.tag = tag;
        gas.AddComponent<BoxCollider2D>().isTrigger = true;
        gas.GetComponent<BoxCollider2D>().size = new Vector2(1f, 6f);
        (gas.GetComponent<Rigidbody2D>().velocity, gas.GetComponent<Rigidbody2D>().gravityScale) = (new Vector2(tag == "Player" ? 2f : -2f, 0f), 0f);
        gas.GetComponent<GasAttack>().mortalityRate = 6;
        return Spent(gas, 12f);
    }

    /// <summary>
    /// The enemy's gas bomb: it stands and gasses the player's units that come within 3.5 units of it.
    /// </summary>
    public static GameObject GasBomb()
    {
        var bomb = Vehicle("Gas Bomb", "Enemy", 3, typeof(GasDeathFade));
        var cloud = Child(bomb, "Gas Cloud", 0f).gameObject;
        cloud.tag = "Enemy";
        cloud.AddComponent<CircleCollider2D>().isTrigger = true;
        cloud.GetComponent<CircleCollider2D>().radius = 3.5f;
        cloud.AddComponent<GasAttack>().mortalityRate = 6;
        return bomb;
    }

    /// <summary>
    /// An explosion of artillery, with its sound, that hurts by damage what is within a unit of it.
    /// </summary>
    static GameObject ArtilleryBlast(string name, int damage)
    {
        var blast = Blast(name);
        Wire(blast.GetComponent<Explosion>(), ("isArtillery", true), ("damage", damage));
        return blast;
    }

    /// <summary>
    /// A unit whose body stands 5 units tall, so that the soldiers of any height see it; a player's
    /// leaves its wreck when destroyed.
    /// </summary>
    static GameObject Vehicle(string name, string tag, int unitType, Type deathFade)
    {
        var go = Unit(name, tag, unitType, deathFade);
        go.GetComponent<BoxCollider2D>().size = new Vector2(1f, 5f);
        if (tag == "Player")
        {
            Wire(go.GetComponent<Health>(), ("deadSoldier", Prefab(Hidden("Wrecked " + name, typeof(SpriteRenderer)))));
        }
        return go;
    }

    /// <summary>
    /// An object that removes itself the given seconds after it is placed.
    /// </summary>
    public static GameObject Spent(GameObject go, float seconds)
    {
        go.AddComponent<TrashCollector02>().timeBeforeDestroy = seconds;
        return go;
    }

    /// <summary>
    /// An effect child, hidden until its script shows it.
    /// </summary>
    static GameObject Effect(GameObject parent, string name)
    {
        var effect = Child(parent, name, 0f).gameObject;
        effect.SetActive(false);
        return effect;
    }

    static UnityEngine.UI.Image Bar(GameObject parent) => Child(parent, "Health Bar", 0f).gameObject.AddComponent<UnityEngine.UI.Image>();
}
