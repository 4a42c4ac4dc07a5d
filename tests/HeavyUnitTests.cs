/*
 * Tests heavy units and battlefield effects one at a time: tanks, bunkers, the gun bunker, mortar
 * teams, trucks, flares and artillery strikes, gas, the edge, the ghost and fire. Battle resets
 * the world and builds the infantry level and the heavy battlefield. Most tests then Put a unit at
 * an x, add a Target with 1000 health on the opposing tag, and run the world in short steps.
 * Between steps they check positions through X, health, counts of spawned clones by name, and the
 * sprites or sounds shown. Enemy units here move toward negative x, and player units toward
 * positive x.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static World;

public class HeavyUnitTests
{
    static void Battle()
    {
        World.Reset();
        LevelScene.Infantry();
        HeavyScene.Battlefield();
    }

    /// <summary>
    /// Sets the position before activating, so the unit starts at (x, 0) from its first active
    /// frame.
    /// </summary>
    static Transform Put(GameObject go, float x)
    {
        go.transform.position = new Vector3(x, 0f, 0f);
        go.SetActive(true);
        return go.transform;
    }

    static Health Target(string tag, float x)
    {
        // Builds a plain unit with the given tag and wires _maxHealth to 1000, so damage can be
        // read as exact differences from 1000.
        var go = LevelScene.Unit("Target", tag, 0, null);
        Scenes.Wire(go.GetComponent<Health>(), ("_maxHealth", 1000f));
        return Put(go, x).GetComponent<Health>();
    }

    [Fact]
    public void TanksDriveStopForAnOpponentInRangeFireBothGunsOnTheirOwnRatesAndShowDamageAndAmmo()
    {
        Battle();
        var tank = Put(HeavyScene.Tank("Enemy"), 0f);
        var (flash, gun) = (tank.Find("Cannon Flash").gameObject, tank.Find("Machine Gun Fire").gameObject);
        World.Run(0.5f);
        Assert.Equal("12 / 15", UI.AmmoText.text);
        World.Run(0.6f);
        // Nothing in range: it drives on and holds its fire.
        Assert.InRange(-X(tank), 0.43f, 0.67f);
        Assert.False(gun.activeSelf || flash.activeSelf);
        Assert.Equal("15 / 15", UI.AmmoText.text);

        // The target is placed 3 units ahead, in the tank's driving direction.
        var target = Target("Player", X(tank) - 3f);
        World.Run(0.25f);
        float stopped = X(tank);
        // After 0.25 s one 5-point burst has hit (1000 - 5 = 995). Both gun effects are showing,
        // and no shell has exploded yet.
        Assert.Equal((995f, true, true, 0), (target.CurrentHealth, gun.activeSelf, flash.activeSelf, Count("Cannon Explosion(Clone)")));
        // After 1 s in range: 1000 - 4 × 5 - 40 = 940. The tank has not moved since it stopped.
        World.Run(0.75f);
        // Four bursts of 5, one shell of 40.
        Assert.Equal((940f, false, 1, stopped, "15 / 15"), (target.CurrentHealth, flash.activeSelf, Count("Cannon Explosion(Clone)"), X(tank), UI.AmmoText.text));

        var health = tank.GetComponent<Health>();
        var (bar, sprite) = (tank.Find("Health Bar").GetComponent<UnityEngine.UI.Image>(), tank.GetComponent<SpriteRenderer>());
        // 50 damage leaves the bar at 0.5, so this tank's maximum is 100. 25 more leaves 0.25 and
        // shows the wrecked sprite.
        foreach (var (hit, fill, shown) in new[] { (50f, 0.5f, "Tank Damaged"), (25f, 0.25f, "Tank Wrecked") })
        {
            health.TakeDamage(hit, true, true);
            World.Run(0.1f);
            Assert.Equal((fill, shown), (bar.fillAmount, sprite.sprite.name));
        }

        // A player tank drives right, past 20.3 within 1 s. It opens fire only once an enemy
        // target is 3 units ahead.
        var player = Put(HeavyScene.Tank("Player"), 20f).GetComponent<TankShooting>();
        World.Run(1f);
        Assert.True(X(player) > 20.3f && !player.isShooting);
        var enemy = Target("Enemy", X(player) + 3f);
        World.Run(0.5f);
        Assert.True(player.isShooting && enemy.CurrentHealth < 1000f);
    }

    [Fact]
    public void BunkersFireAtWhatComesInRangeShowTheirDamageAndLeaveTheDeadBunker()
    {
        Battle();
        var bunker = HeavyScene.Bunker("Enemy", 0f);
        var target = Target("Player", -3f);
        // One second in range costs the target 20 (1000 - 980), with the fire effect, the sound
        // and one bullet clone showing.
        World.Run(1f);
        Assert.Equal((980f, true, true, 1), (target.CurrentHealth, bunker.transform.Find("Machine Gun Fire").gameObject.activeSelf, bunker.GetComponent<AudioSource>().isPlaying, Count("Bunker Bullets(Clone)")));

        // Each hit deals 150. The first leaves half the bar, so the maximum is 300, and the second
        // kills the bunker, hiding it and leaving a Dead Enemy Bunker object.
        bunker.TakeDamage(150f, true, true);
        World.Run(0.1f);
        Assert.Equal((0.5f, "Bunker Damaged"), (bunker.transform.Find("Health Bar").GetComponent<UnityEngine.UI.Image>().fillAmount, bunker.GetComponent<SpriteRenderer>().sprite.name));
        bunker.TakeDamage(150f, true, true);
        World.Run(0.1f);
        Assert.True(!bunker.gameObject.activeSelf && GameObject.Find("Dead Enemy Bunker") != null);
        NoErrors();
    }

    [Fact]
    public void TheGunBunkerHitsTroopsWithinItsRangeTakesTheirPopulationAsMoneyAndIsCounted()
    {
        World.Reset();
        var bunker = HeavyScene.BunkerPlayer();
        // The troop sits 2.6 units right of the bunker, with tag EnemyTroop on layer
        // EnemyTroopsBottom, and no other units are built.
        var troop = new GameObject("Troop", typeof(BoxCollider2D), typeof(CharacterEntityAI)) { tag = "EnemyTroop", layer = LayerMask.NameToLayer("EnemyTroopsBottom") };
        var damager = Scenes.Wire(troop.AddComponent<CollisionDamager>(), ("impactDamage", 20), ("health", 100));
        troop.transform.position = new Vector3(2.6f, 0f, 0f);
        // After one frame the troop's health is 100 - 10 = 90, enemy population reads 80, the
        // bunker holds 5 money, and the troop's AI is turned off.
        EngineLoop.Frame();
        var (enemies, money) = (Object.FindObjectOfType<EnemyResourceManager>(), bunker.GetComponent<PlayerResourceManager>());
        Assert.Equal((90, 80, 5), (damager.health, enemies.currentPop, money.currentMoney));
        Assert.False(troop.GetComponent<CharacterEntityAI>().enabled);

        // Beyond minShootDist the ray finds it but does not hurt it.
        troop.transform.position = new Vector3(4.6f, 0f, 0f);
        EngineLoop.Frame();
        Assert.Equal((90, 80, 5), (damager.health, enemies.currentPop, money.currentMoney));

        // Destroying the bunker raises the destroyed-bunkers count in the battle completion stats
        // to 1.
        Object.Destroy(bunker.gameObject);
        EngineLoop.Frame();
        Assert.Equal("1", Object.FindObjectOfType<BattleCompletionStatsUI>().bunkersDestroyedCountTxt.text);
    }

    [Fact]
    public void MortarTeamsWalkIntoRangeFireWithTheBattlefieldSoundAndTheirShellsLandAndExplode()
    {
        Battle();
        var mortar = Put(HeavyScene.Mortar("Enemy"), 0f);
        World.Run(1f);
        // The mortar team walks left and is near x -0.5 after 1 s.
        Assert.InRange(X(mortar), -0.51f, -0.49f);
        // The target is placed 5 units ahead, and the team stops within 0.1 s.
        var target = Target("Player", X(mortar) - 5f);
        World.Run(0.1f);
        float stopped = X(mortar);
        LevelScene.PlayClips();
        var battlefield = AudioManager.BattlefieldAudioManager.battlefieldAudioData.audioSource;
        Assert.True(battlefield.isPlaying && battlefield.clip.name == "Mortar Firing");

        // No shell exists 1 s after the stop. By 1.05 s one exists directly above the target's x,
        // and the target is still unhurt.
        World.Run(0.9f);
        Assert.Equal(0, Count("Mortar Shell(Clone)"));
        World.Run(0.15f);
        Assert.Equal((X(target), 1000f), (X(GameObject.Find("Mortar Shell(Clone)").transform), target.CurrentHealth));
        // 0.6 s later the shell has landed: 1000 - 40 = 960. The first artillery explosion sound
        // is playing, and the mortar has not moved.
        World.Run(0.6f);
        Assert.Equal((960f, true, stopped), (target.CurrentHealth, Object.FindObjectOfType<DigitalRuby.SoundManagerNamespace.AudioManager>().ArtilleryExplosionSounds[0].isPlaying, X(mortar)));
    }

    [Fact]
    public void ATruckDrivesFacingItsWayStopsBeforeAnOpponentAndUnloadsItsSoldiersOnce()
    {
        Battle();
        // The truck carries an enemy Rifleman prefab to unload.
        var truck = Put(HeavyScene.Truck("Enemy", Scenes.Prefab(LevelScene.Soldier("Rifleman", "Enemy", null))), 0f);
        World.Run(1f);
        Assert.InRange(-X(truck), 0.98f, 1.52f);
        // flipX is true while the truck drives left.
        Assert.True(truck.GetComponent<SpriteRenderer>().flipX);

        // With a target 8 units ahead, the first rifleman must appear within 3 s. The truck stops
        // 5.45 to 6.55 units short of the target.
        var target = Target("Player", X(truck) - 8f);
        Assert.True(EngineLoop.RunUntil(() => Count("Rifleman(Clone)") == 1, 3f));
        float stopped = X(truck);
        Assert.InRange(stopped - X(target), 5.45f, 6.55f);
        // The rifleman count stays at 1 for 0.45 s, is 2 after 0.1 s more, and 3 after another 3
        // s, while the truck stays put.
        foreach (var (wait, unloaded) in new[] { (0.45f, 1), (0.1f, 2), (3f, 3) })
        {
            World.Run(wait);
            Assert.Equal(unloaded, Count("Rifleman(Clone)"));
        }
        Assert.Equal(stopped, X(truck));
    }

    [Fact]
    public void AFlareLandsAndCallsStrikesThatHurtGroundedUnitsOfBothSidesAndLeaveAFadingMarkerAndACrater()
    {
        Battle();
        // A flare dropped at the origin lands near x -10 after 1.1 s.
        var flare = Object.Instantiate(HeavyScene.Flare(), Vector3.zero, Quaternion.identity).GetComponent<Flare>();
        World.Run(1.1f);
        Assert.InRange(X(flare), -10.2f, -9.8f);
        // No strike exists at 3.9 s. At 4.1 s there are one to three, and by then the flare has
        // been destroyed.
        World.Run(2.8f);
        Assert.Empty(Object.FindObjectsOfType<Artillery>());
        World.Run(0.2f);
        Assert.InRange(Object.FindObjectsOfType<Artillery>().Length, 1, 3);
        Assert.True(flare == null);

        // Three targets stand at the strike point: an enemy at 20, a player unit at 20.5, and an
        // enemy at 19.5 with Flying added.
        var (enemy, own, flyer) = (Target("Enemy", 20f), Target("Player", 20.5f), Target("Enemy", 19.5f));
        flyer.gameObject.AddComponent<Flying>();
        var strike = Object.Instantiate(flare.artilleryStrike, new Vector3(20f, 0f, 0f), Quaternion.identity);
        var marker = strike.transform.Find("Target Marker").GetComponent<SpriteRenderer>();
        World.Run(0.5f);
        // Grounded units of both sides are hurt, and the flying one keeps its 1000.
        Assert.True(strike.GetComponent<AudioSource>().isPlaying && enemy.CurrentHealth < 1000f && own.CurrentHealth < 1000f);
        Assert.Equal(1000f, flyer.CurrentHealth);
        // At 0.5 s the marker is about half faded. By 1.1 s it is destroyed while the strike
        // remains.
        Assert.InRange(marker.color.a, 0.4f, 0.6f);
        World.Run(0.6f);
        Assert.True(marker == null && strike != null);

        // At 1.6 s a crater exists with exactly one active look child and a scale near 1. It is
        // gone 10 s later.
        World.Run(0.5f);
        var crater = GameObject.Find("Crater(Clone)").transform;
        Assert.Equal(1, crater.Cast<Transform>().Count(look => look.gameObject.activeSelf));
        Assert.InRange(crater.localScale.x, 0.8f, 1.2f);
        World.Run(10f);
        Assert.Equal(0, Count("Crater(Clone)"));

        // The pushed flare fires 0.2 s after it is enabled.
        var pushed = Scenes.Hidden("Pushed Flare", typeof(Rigidbody), typeof(Flare)).GetComponent<Rigidbody>();
        pushed.useGravity = false;
        pushed.gameObject.SetActive(true);
        World.Run(0.15f);
        Assert.Equal(Vector3.zero, pushed.velocity);
        World.Run(0.1f);
        Assert.True(pushed.velocity.y < -10f);
    }

    [Fact]
    public void GasKillsBySomeChanceWithoutBunkersAndAlwaysWithOneIntoGassedBodies()
    {
        Battle();
        // Puts 20 player soldiers at x and an enemy gas cloud 1.5 units to their right with
        // mortalityRate 9. It then runs 1.5 s and counts the dead.
        int Gassed(float x)
        {
            var soldiers = Enumerable.Range(0, 20).Select(i => Put(LevelScene.Walker("Soldier", "Player", 0, null), x).GetComponent<Health>()).ToArray();
            Put(HeavyScene.Gas("Enemy"), x + 1.5f).GetComponent<GasAttack>().mortalityRate = 9;
            World.Run(1.5f);
            return soldiers.Count(s => s.IsDead);
        }
        // Without bunkers some but not all of the 20 die. Gassed bodies appear within 2.1 s, and
        // no ordinary dead bodies.
        Assert.InRange(Gassed(0f), 1, 19);
        Assert.True(EngineLoop.RunUntil(() => Count("Gassed Soldier(Clone)") > 0, 2.1f));
        Assert.Equal(0, Count("Dead Soldier(Clone)"));
        // A bunker in the cloud is not gassed, whichever side it is on.
        var bunkers = new[] { HeavyScene.Bunker("Enemy", 20f), HeavyScene.Bunker("Player", 20f) };
        // With a bunker of each side at 20, all 20 soldiers in the cloud die, and neither bunker
        // does.
        Assert.Equal(20, Gassed(20f));
        Assert.All(bunkers, b => Assert.False(b.IsDead));
    }

    [Fact]
    public void TheEdgeRemovesUnitsOnItsLayerTanksOnlyWhenAskedTheGhostDriftsAndFireSetsTroopsBurning()
    {
        World.Reset();
        // Only a camera and the edge at x 2 exist, so nothing else removes units.
        LevelScene.Camera(0f);
        var edge = HeavyScene.Edge(2f);
        var (soldier, enemy, tank) = (Target("Player", 2f), Target("Enemy", 2f), Put(HeavyScene.Tank("Player"), 2f));
        World.Run(0.1f);
        // The player target standing on the edge is removed. The enemy target and the tank are
        // not, while destroyTanks is false.
        Assert.True(soldier == null && enemy != null && tank != null);
        // With destroyTanks set, the tank is moved to x 9 for one frame and back to x 2, and is
        // then removed.
        edge.destroyTanks = true;
        tank.transform.position = new Vector3(9f, 0f, 0f);
        EngineLoop.Frame();
        tank.transform.position = new Vector3(2f, 0f, 0f);
        EngineLoop.Frame();
        Assert.True(tank == null);

        var ghost = HeavyScene.Ghost().transform;
        // After 12 s the ghost moves 0.01 to 0.02 per frame and stays within |x| < 8.9 and |y| <
        // 5.
        World.Run(12f);
        var before = ghost.position;
        EngineLoop.Frame();
        Assert.InRange(Vector3.Distance(before, ghost.position), 0.01f, 0.02f);
        Assert.True(Mathf.Abs(ghost.position.x) < 8.9f && Mathf.Abs(ghost.position.y) < 5f);

        // A trigger circle with PlayerFireExplosion sits at the origin, overlapping the troop
        // there. After one frame the disabled troop is marked inFire and enabled again.
        new GameObject("Fire Explosion", typeof(PlayerFireExplosion)).AddComponent<CircleCollider2D>().isTrigger = true;
        var troop = new GameObject("Troop", typeof(BoxCollider2D), typeof(Rigidbody2D)) { tag = "PlayerTroopsTop" }.AddComponent<CollisionDamager>();
        troop.enabled = false;
        EngineLoop.Frame();
        Assert.True(troop.inFire && troop.enabled);
    }
}
