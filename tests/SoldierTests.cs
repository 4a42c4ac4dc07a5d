/*
 * Drives infantry and special units through a simulated battlefield: advancing and stopping, zone
 * triggers, firing, death, shields, flames, grenades, bayonets, mines and sentries. Each test
 * resets World and builds units through LevelScene helpers. It then advances simulated time with
 * World.Run or EngineLoop and asserts on positions, health, animator states and spawned objects
 * found by name. SoldierTests share static counters that Level resets, so each of its tests calls
 * Level first. X and Count come from the static World import.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static World;

public class SoldierTests
{
    /// <summary>
    /// Number of enemy deaths that GameManager.OnEnemyDeath has reported since Level last ran. The
    /// death tests expect one report per killed enemy, however often the enemy is hit.
    /// </summary>
    static int reported;

    /// <summary>
    /// A battlefield with what soldiers look up; enemy deaths reported to GameManager are counted.
    /// </summary>
    static void Level()
    {
        World.Reset();
        // New 26-slot arrays so the kill and loss counts start at zero. The tests read slot 0.
        BattleStatistics.UnitsKilled = new int[26];
        BattleStatistics.UnitsLost = new int[26];
        // Cleared so that no attack callback left by an earlier test is counted.
        PlayerManager.animationAttack = null;
        reported = 0;
        GameManager.OnEnemyDeath = e => reported++;
        LevelScene.Infantry();
    }

    /// <summary>
    /// Builds a soldier and sets the named private fields through Scenes.Wire before activating it,
    /// so its start-up code sees the overridden values. It then places the soldier on the x axis at
    /// y 0.
    /// </summary>
    internal static Health Put(string name, string tag, float x, params (string, object)[] fields)
    {
        var go = LevelScene.Soldier(name, tag, null);
        Scenes.Wire(go.GetComponent<Health>(), fields);
        go.transform.position = new Vector3(x, 0f, 0f);
        go.SetActive(true);
        return go.GetComponent<Health>();
    }

    /// <summary>
    /// A trigger box at x whose tag tells units what kind of zone it is. Some zones gain their
    /// behaviour from components added afterwards, as the trench test does with TrenchEnemy.
    /// </summary>
    static GameObject Zone(string name, string tag, float x)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, 0f, 0f);
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    [Fact]
    public void BothSidesAdvanceStopForAnOpponentInRangeOrInATrenchAndWalkOnWhenItIsGone()
    {
        Level();
        // A max health of 1000 on both keeps them alive through the exchange of fire, so only
        // movement is measured.
        var soldier = Put("Soldier", "Player", -3f, ("_maxHealth", 1000f));
        var enemy = Put("Rifleman", "Enemy", 3f, ("_maxHealth", 1000f));
        var far = Put("Far", "Enemy", 30f);
        Zone("Enemy Trench", "Untagged", 28.5f).AddComponent<TrenchEnemy>();
        // The player's trench does not stop an enemy.
        var through = Put("Through", "Enemy", 40f);
        Zone("Player Trench", "Untagged", 38.5f);
        // After one second each side has walked 0.49 to 0.71 units toward the other.
        World.Run(1f);
        Assert.InRange(X(soldier) + 3f, 0.49f, 0.71f);
        Assert.InRange(3f - X(enemy), 0.49f, 0.71f);

        World.Run(4f);
        float stopped = X(soldier);
        // Each stops once the other's body, a quarter unit from its centre, is within its 3 to 4 units.
        Assert.InRange(X(enemy) - stopped, 2.95f, 4.3f);
        World.Run(0.5f);
        // Stopped means no drift at all over another half second.
        Assert.Equal(stopped, X(soldier));
        // Far has walked from 30 to about 29.2, stopping short of the enemy trench centred at
        // 28.5.
        Assert.InRange(X(far), 29.2f, 29.25f);
        // Through has passed the player trench at 38.5 without stopping.
        Assert.True(X(through) < 38f);

        // Killing the enemy frees the soldier to walk on at the same pace.
        enemy.TakeDamage(5000f, true, true);
        World.Run(1f);
        Assert.InRange(X(soldier) - stopped, 0.49f, 0.71f);

        // The trench: walk in to its middle and stay, holding fire until there; then walk out.
        var trench = TrenchScene.PlayerTrench(X(soldier) + 1.5f);
        World.Run(6f);
        var movement = soldier.GetComponent<Movement>();
        // Exactly the trench's x: the soldier settles on its middle rather than stopping at the
        // edge.
        Assert.Equal(X(trench), X(soldier));
        Assert.True(movement.insideTrench && !movement.closeToTrenchPlayer);
        // soldierRetreatFromTrench sends the soldier back out, so after one second it stands about
        // half a unit left of the trench.
        movement.soldierRetreatFromTrench = true;
        World.Run(1f);
        Assert.InRange(X(trench) - X(soldier), 0.49f, 0.71f);

        // Water behind kills a soldier outside a trench.
        Zone("Water", "Water", X(soldier) - 1f);
        World.Run(1f);
        // The death is read from the Animator state name rather than from the object's removal.
        Assert.Equal("WaterSoldierDeath", soldier.GetComponent<Animator>().CurrentState);
    }

    [Fact]
    public void ZoneTriggersUnderTheGameManagerPrepareTheLandingAndEndItWithTheCountdown()
    {
        Level();
        var soldier = Put("Soldier", "Player", 0f);
        var countdown = Scenes.Audio("Countdown");
        // The countdown source is both the battlefield audio source and the mortar countdown clip,
        // so its isPlaying check shows that the end zone started the countdown.
        AudioManager.BattlefieldAudioManager.battlefieldAudioData.audioSource = countdown;
        AudioManager.BattlefieldAudioManager.MortarCountdownAudioClip = countdown.clip;
        // currentZone 3 matches the zone number in the RobotZone3EndDeath state checked below.
        var gameManager = Scenes.Make<GameManager>("GameManager", ("currentZone", 3));
        PlayerController.aboutToLand = false;
        // A Future1-tagged trigger parented under the GameManager sets
        // PlayerController.aboutToLand once the soldier overlaps it.
        Zone("Future", "Future1", 0f).transform.SetParent(gameManager.transform);
        World.Run(0.1f);
        Assert.True(PlayerController.aboutToLand);

        // An Endzone1 trigger on the soldier clears aboutToLand, starts the countdown and kills
        // the soldier with the zone's end animation.
        Zone("End", "Endzone1", X(soldier));
        World.Run(0.1f);
        Assert.False(PlayerController.aboutToLand);
        Assert.True(countdown.isPlaying);
        Assert.Equal("RobotZone3EndDeath", soldier.GetComponent<Animator>().CurrentState);
    }

    [Fact]
    public void SoldiersInRangeFireAtFireRateWithSoundAndBulletsAndThePlayerAlsoOnTheShootKey()
    {
        Level();
        var soldier = Put("Soldier", "Player", 0f);
        var enemy = Put("Rifleman", "Enemy", 2f);
        // The shield test shows 20-damage shots about once a second, starting at once. Shots near
        // 0, 1 and 2 seconds take each side from 100 to 40.
        World.Run(2.5f);
        Assert.Equal(40f, soldier.CurrentHealth);
        Assert.Equal(40f, enemy.CurrentHealth);

        // Calling BulletPS directly plays each side's Bullets particle system and the gun sounds
        // of both audio manager types.
        soldier.GetComponent<Shooting>().BulletPS();
        enemy.GetComponent<EnemyShooting>().BulletPS();
        Assert.True(soldier.transform.Find("Bullets").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(enemy.transform.Find("Bullets").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(AudioManager.instance.sounds[0].isPlaying);
        Assert.True(Object.FindObjectOfType<DigitalRuby.SoundManagerNamespace.AudioManager>().GunSounds[0].isPlaying);

        // With the target gone, only input can make the player fire. animationAttack counts the
        // attack callbacks.
        Object.Destroy(enemy.gameObject);
        int attacks = 0;
        PlayerManager.animationAttack = () => attacks++;
        World.Run(0.1f);
        // As written, a held key fires together with the right mouse button.
        Input.SetKey(KeyCode.Space, true);
        Input.SetMouseButton(1, true);
        World.Run(0.5f);
        // One attack callback over half a second of held input.
        Assert.Equal(1, attacks);
        Assert.Equal("Base Layer.ShootPlayer", soldier.GetComponent<Animator>().CurrentState);
        Assert.True(PlayerManager.isShooting);
        // While shooting, the x scale is -0.25; its sign alone carries the facing.
        Assert.Equal(-0.25f, soldier.transform.localScale.x);
        // Walking left, the soldier aims and faces the other way.
        soldier.GetComponent<Movement>().movement = Vector2.left;
        World.Run(0.1f);
        Assert.Equal(0.25f, soldier.transform.localScale.x);
    }

    [Fact]
    public void AtZeroHealthASoldierDiesOnceIntoItsBodyFadesAndIsCounted()
    {
        Level();
        Put("Soldier", "Player", 0f);
        // A max health of 20 lets the soldier's first 20-damage shot kill the rifleman within 0.1
        // seconds.
        var enemy = Put("Rifleman", "Enemy", 2f, ("_maxHealth", 20f));
        var gassed = Put("A", "Player", -20f);
        // The gas cloud sits on A and kills it in the same 0.1 seconds.
        Zone("Gas Cloud", "Gas", -20f);
        var burnt = Put("B", "Player", -40f);
        World.Run(0.1f);
        Assert.True(enemy.IsDead && gassed.IsDead);

        // The gassed soldier's body fades away by itself.
        Assert.True(EngineLoop.RunUntil(() => Count("Gassed A(Clone)") == 1, 2.1f));
        Assert.True(EngineLoop.RunUntil(() => Count("Gassed A(Clone)") == 0, 1.1f));

        // A flame sets a soldier on fire: it dies into its burning body and fades out.
        Zone("Flame", "Flamethrower", X(burnt));
        // The flame on B leaves a burning body within 2.2 seconds.
        Assert.True(EngineLoop.RunUntil(() => Count("Burning B(Clone)") == 1, 2.2f));
        World.Run(0.5f);
        // Half a second later the body's alpha is near 0.5, midway through its fade.
        Assert.InRange(burnt.GetComponent<SpriteRenderer>().color.a, 0.4f, 0.6f);
        World.Run(0.6f);

        // Unity's overloaded equality makes destroyed components compare equal to null, so all
        // three original units are gone.
        Assert.True(enemy == null && gassed == null && burnt == null);
        Assert.Equal(1, Count("Dead Rifleman(Clone)"));
        // One enemy death is reported and counted in UnitsKilled slot 0. The gassed and burnt
        // player deaths both count in UnitsLost slot 0.
        Assert.Equal(1, reported);
        Assert.Equal(1, BattleStatistics.UnitsKilled[0]);
        Assert.Equal(2, BattleStatistics.UnitsLost[0]);

        // Artillery's reduceHealth is taken as damage.
        var shelled = Put("C", "Player", -60f);
        // 2000 added to reduceHealth, far above the 100 health, is applied as damage on the next
        // update.
        shelled.reduceHealth += 2000;
        World.Run(0.1f);
        Assert.True(shelled.IsDead);
    }

    [Fact]
    public void DamageToADeadSoldierDoesNothing()
    {
        Level();
        var enemy = Put("Rifleman", "Enemy", 0f);
        // The first hit kills. The later hits, during the death and after the report, must add no
        // second report, kill count or dead body.
        enemy.TakeDamage(1000);
        World.Run(0.6f);
        enemy.TakeDamage(1000);
        // The death report comes only after a delay, at most two seconds.
        Assert.True(EngineLoop.RunUntil(() => reported == 1, 2f));
        enemy.TakeDamage(1000);
        World.Run(2f);
        Assert.Equal(1, reported);
        Assert.Equal(1, BattleStatistics.UnitsKilled[0]);
        Assert.Equal(1, Count("Dead Rifleman(Clone)"));
    }

    [Fact]
    public void AShieldedSoldierLosesShieldBeforeHealth()
    {
        Level();
        Put("Soldier", "Player", 0f);
        var enemy = Put("Rifleman", "Enemy", 2f, ("_maxShield", 30f));
        World.Run(0.1f);
        // The 30 shield takes the first 20-damage shot, leaving 10 and health untouched.
        Assert.Equal((10f, 100f), (enemy.CurrentShield, enemy.CurrentHealth));
        World.Run(1f);
        // The second shot empties the shield, and its excess 10 is not carried over to health.
        Assert.Equal((0f, 100f), (enemy.CurrentShield, enemy.CurrentHealth));
        World.Run(1f);
        // Only the third shot reaches health, taking it from 100 to 80.
        Assert.Equal((0f, 80f), (enemy.CurrentShield, enemy.CurrentHealth));

        // A negative value heals; a hit that does not bypass the spent shield goes to health.
        enemy.TakeDamage(-20f, false, true);
        Assert.Equal(100f, enemy.CurrentHealth);
        enemy.TakeDamage(100f, false, true);
        Assert.True(enemy.IsDead);
    }

    [Fact]
    public void ATargetOutsideTheShootingDistanceIsNotShot()
    {
        Level();
        var soldier = Put("Soldier", "Player", 0f);
        var enemy = Put("Rifleman", "Enemy", 9f);
        World.Run(2f);
        // Nine units apart, neither side fires or loses health in two seconds.
        Assert.Equal((100f, 100f), (soldier.CurrentHealth, enemy.CurrentHealth));
        Assert.False(soldier.GetComponent<Shooting>().isShooting || enemy.GetComponent<EnemyShooting>().isShooting);
        // The soldier keeps walking, covering 0.9 to 1.5 units.
        Assert.InRange(X(soldier), 0.9f, 1.5f);
    }
}


/// <summary>
/// Special weapons built by LevelScene helpers, each placed on the x axis through Placed.
/// </summary>
public class SoldierWeaponTests
{
    // A soldier of the level's kind, placed at x.
    static Health Placed(GameObject go, float x)
    {
        go.transform.position = new Vector3(x, 0f, 0f);
        go.SetActive(true);
        return go.GetComponent<Health>();
    }

    [Fact]
    public void FlamethrowersSetOpponentsOnFireAndABurningSoldierRunsFlipsAndBurnsDown()
    {
        World.Reset();
        LevelScene.Infantry();
        var player = Placed(LevelScene.Flamethrower("Player"), 0f).GetComponent<FlamethrowerShooting>();
        var enemy = Placed(LevelScene.Flamethrower("Enemy"), 3f).GetComponent<FlamethrowerShootingEnemy>();
        // A rifleman just in front of the flame is spared.
        var front = Placed(LevelScene.Soldier("Soldier", "Player", null), 1f);
        // A flame burns the other side only.
        var ally = Placed(LevelScene.Soldier("Soldier", "Player", null), 4f);
        // One frame is enough for both flamethrowers to start, and the player's flame spawns at
        // its shootOffset.
        EngineLoop.Frame();
        Assert.True(player.isShooting && player.flameThrowerPS.isPlaying && enemy.GetComponent<Animator>().GetBool("isShooting"));
        var flame = GameObject.Find("Player Flame(Clone)");
        Assert.Equal(player.shootOffset.position, flame.transform.position);

        // Each flame sets the other on fire and is gone after its time.
        World.Run(0.6f);
        // After 0.6 seconds the flame is gone and both flamethrowers are dead, while the riflemen
        // at 1 and 4 live.
        Assert.True(flame == null && enemy.GetComponent<Health>().IsDead && player.GetComponent<Health>().IsDead && !front.IsDead && !ally.IsDead);
        Assert.False(player.isShooting || player.flameThrowerPS.isPlaying);

        // The burning body that the fire death leaves behind.
        Assert.True(EngineLoop.RunUntil(() => GameObject.Find("Burning Player Flamethrower(Clone)") != null, 2.1f));
        var burning = GameObject.Find("Burning Player Flamethrower(Clone)");
        var onFire = burning.GetComponent<OnFire>();
        // Tracks the burning body's leftmost and rightmost x and whether its sprite ever flipped.
        // The loop runs frame by frame until OnFire is removed or seven seconds pass; x keeps its
        // last position.
        float start = Time.time, x0 = burning.transform.position.x, minX = x0, maxX = x0, x = 0f;
        bool flipped = false;
        while (onFire != null && Time.time - start < 7f)
        {
            x = burning.transform.position.x;
            (minX, maxX) = (Mathf.Min(minX, x), Mathf.Max(maxX, x));
            flipped |= burning.GetComponent<SpriteRenderer>().flipX;
            EngineLoop.Frame();
        }
        // The burning run lasts between 3 and 6.1 seconds.
        Assert.InRange(Time.time - start, 3f, 6.1f);
        // The body ran more than 0.9 units left of its start and back more than 0.9, flipping at
        // least once.
        Assert.True(flipped && minX < x0 - 0.9f && maxX > minX + 0.9f);
        // The burned body is left within 0.1 of where the burning one last stood.
        Assert.InRange(GameObject.Find("Burned Player Flamethrower(Clone)").transform.position.x, x - 0.1f, x + 0.1f);
    }

    [Fact]
    public void TrenchTroopsThrowGrenadesThatLandAndHurtThoseInTheBlast()
    {
        World.Reset();
        LevelScene.Infantry();
        var troop = LevelScene.Grenadier("Player");
        // Movement is disabled so the thrower stays at 0.
        troop.GetComponent<Movement>().enabled = false;
        var animator = troop.GetComponent<Animator>();
        Placed(troop, 0f);
        var near = Placed(LevelScene.Unit("Near", "Enemy", 0, null), 4.5f);
        var far = Placed(LevelScene.Unit("Far", "Enemy", 0, null), 8f);

        World.Run(1.9f);
        // No throw before 1.9 seconds; the trigger is set by 3.1 seconds, and after a reset it is
        // set again within three seconds.
        Assert.False(animator.GetBool("ThrowGrenade"));
        World.Run(1.2f);
        Assert.True(animator.GetBool("ThrowGrenade"));
        animator.ResetTrigger("ThrowGrenade");
        World.Run(3f);
        Assert.True(animator.GetBool("ThrowGrenade"));

        // After LevelScene.PlayClips the grenade is in flight. It is near Near at 4.5 at 1.2
        // seconds and explodes by 1.7 seconds.
        LevelScene.PlayClips();
        World.Run(1.2f);
        Assert.InRange(GameObject.Find("Grenade(Clone)").transform.position.x, 4.3f, 4.7f);
        Assert.Equal(100f, near.CurrentHealth);
        World.Run(0.5f);
        Assert.Null(GameObject.Find("Grenade(Clone)"));
        Assert.NotNull(GameObject.Find("Grenade Blast(Clone)"));
        // The blast takes 30 from Near, while Far at 8 is outside it.
        Assert.Equal(70f, near.CurrentHealth);
        Assert.Equal(100f, far.CurrentHealth);
    }

    [Fact]
    public void MeleeStopsToStrikeATaggedEnemyAheadAndScreamsAtMostEveryTenSeconds()
    {
        World.Reset();
        var soldier = LevelScene.Bayonet();
        // Movement is disabled, so only the arm's moveSpeed changes.
        soldier.GetComponent<Movement>().enabled = false;
        Placed(soldier, 0f);
        var arm = soldier.transform.Find("Bayonet Arm");
        var (scream, animator, melee) = (arm.GetComponent<AudioSource>(), arm.GetComponent<Animator>(), arm.GetComponent<MeleeAttack>());
        var health = Placed(LevelScene.Unit("Rifleman", "Enemy", 0, null), 3f);

        World.Run(0.1f);
        // An enemy three units ahead starts the attack and sets the arm's moveSpeed to 0.
        Assert.True(animator.GetBool("IsAttacking") && melee.moveSpeed == 0f);
        LevelScene.PlayClips();
        // The first strike does 30 damage and screams.
        Assert.True(health.CurrentHealth == 70f && scream.isPlaying);
        World.Run(1f);
        // A strike within ten seconds does another 30 without screaming. After ten more seconds
        // the next strike screams again.
        melee.GiveDamage();
        Assert.True(health.CurrentHealth == 40f && !scream.isPlaying);
        World.Run(10f);
        melee.GiveDamage();
        Assert.True(scream.isPlaying);

        // Moving the enemy to 6 ends the attack and restores moveSpeed to 2.
        health.transform.position = new Vector3(6f, 0f, 0f);
        World.Run(0.1f);
        Assert.True(!animator.GetBool("IsAttacking") && melee.moveSpeed == 2f);
    }

    [Fact]
    public void TheMineLayerWalksAndPlantsMinesThatExplodeOnlyUnderOpponents()
    {
        World.Reset();
        var layer = Placed(LevelScene.MineLayer("Enemy"), 0f);

        World.Run(8f);
        var mines = Object.FindObjectsOfType<Landmine>().Select(m => m.transform.position.x).OrderBy(x => x).ToArray();
        // In eight seconds at least two mines are planted. Every mine lies right of the layer, the
        // leftmost below -1, so the enemy layer walked past its own mines without setting them
        // off.
        Assert.True(mines.Length >= 2 && layer.transform.position.x < mines[0] && mines[0] < -1f);

        // A narrow soldier, so that only the mine it stands on can go off.
        var walker = LevelScene.Unit("Soldier", "Player", 0, null);
        walker.GetComponent<BoxCollider2D>().size = new Vector2(0.2f, 1f);
        // Standing on the rightmost mine sets off only that one. The leftmost remains, a blast
        // appears and the player loses 30.
        var player = Placed(walker, mines.Last());
        World.Run(0.1f);
        Assert.DoesNotContain(Object.FindObjectsOfType<Landmine>(), m => m.transform.position.x == mines.Last());
        Assert.Contains(Object.FindObjectsOfType<Landmine>(), m => m.transform.position.x == mines.First());
        Assert.NotNull(GameObject.Find("Mine Blast(Clone)"));
        Assert.Equal(70f, player.CurrentHealth);
    }

    [Fact]
    public void SentriesShootThePlayerWithinTwentyDegreesStopFootstepsAndShowTheirHealth()
    {
        World.Reset();
        // Game data with 100 health and one hidden health UI, which the sentry's hits reveal.
        var data = Scenes.Make<GameDataManager>("GameManager", ("health", 100), ("currentLevelNumber", 2), ("healthUIs", new[] { Scenes.Hidden("Light Health UI") }));
        var sentry = LevelScene.Sentry();
        var (movement, shooting, bar) = (sentry.GetComponent<SentryMovement>(), sentry.GetComponentInChildren<SentryShooting>(), sentry.GetComponentInChildren<SentryHealthbar>());
        var steps = GameObject.Find("FootstepsSound").GetComponent<AudioSource>();
        // The player's body lies on the line of fire, its sprite 34 degrees off the aim.
        var player = new GameObject("Player", typeof(SpriteRenderer), typeof(BoxCollider2D)) { tag = "Player" };
        player.transform.position = new Vector3(-5f, 3f, 0f);
        // The collider offset of -3 puts the body at y 0 while the transform sits at y 3.
        player.GetComponent<BoxCollider2D>().offset = new Vector2(0f, -3f);

        World.Run(0.5f);
        // While the sprite is outside the aim, the footsteps play and no damage lands.
        Assert.True(steps.isPlaying);
        Assert.Equal(100, data.health);

        (player.transform.position, player.GetComponent<BoxCollider2D>().offset) = (new Vector3(-5f, 0f, 0f), Vector2.zero);
        // Inside a trench the footsteps stop, and health still stays at 100.
        movement.insideTrench = true;
        World.Run(0.5f);
        Assert.True(!steps.isPlaying && data.health == 100);

        movement.insideTrench = false;
        World.Run(1f);
        // Hits take health away in steps of ten and activate the health UI; the footsteps stay
        // silent while the sentry shoots.
        Assert.True(data.health < 100 && data.health % 10 == 0);
        Assert.True(data.healthUIs[0].activeSelf && shooting.isShooting && !steps.isPlaying);

        sentry.GetComponent<Health>().TakeDamage(60f, true, true);
        World.Run(0.1f);
        // Within 0.1 seconds the health bar fill reads 0.2, to three decimal places.
        Assert.Equal(0.2f, bar.healthBarImg.fillAmount, 3);
    }
}
