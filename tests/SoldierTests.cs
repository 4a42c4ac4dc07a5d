using System.Linq;
using UnityEngine;
using Xunit;

public class SoldierTests
{
    static int reported;

    /// <summary>
    /// A battlefield with what soldiers look up; enemy deaths reported to GameManager are counted.
    /// </summary>
    static void Level()
    {
        World.Reset();
        BattleStatistics.UnitsKilled = new int[26];
        BattleStatistics.UnitsLost = new int[26];
        PlayerManager.animationAttack = null;
        reported = 0;
        GameManager.OnEnemyDeath = e => reported++;
        LevelScene.Infantry();
    }

    static Health Put(string name, string tag, float x, params (string, object)[] fields)
    {
        var go = LevelScene.Soldier(name, tag, null);
        World.Wire(go.GetComponent<Health>(), fields);
        go.transform.position = new Vector3(x, 0f, 0f);
        go.SetActive(true);
        return go.GetComponent<Health>();
    }

    static GameObject Zone(string name, string tag, float x)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, 0f, 0f);
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    static float X(Component c) => c.transform.position.x;

    static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    [Fact]
    public void BothSidesAdvanceStopForAnOpponentInRangeOrInATrenchAndWalkOnWhenItIsGone()
    {
        Level();
        var soldier = Put("Soldier", "Player", -3f, ("_maxHealth", 1000f));
        var enemy = Put("Rifleman", "Enemy", 3f, ("_maxHealth", 1000f));
        var far = Put("Far", "Enemy", 30f);
        Zone("Trench Enemy", "Untagged", 28.5f);
        World.Run(1f);
        Assert.InRange(X(soldier) + 3f, 0.49f, 0.71f);
        Assert.InRange(3f - X(enemy), 0.49f, 0.71f);

        World.Run(4f);
        float stopped = X(soldier);
        // Each stops once the other's body, a quarter unit from its centre, is within its 3 to 4 units.
        Assert.InRange(X(enemy) - stopped, 2.95f, 4.3f);
        World.Run(0.5f);
        Assert.Equal(stopped, X(soldier));
        Assert.InRange(X(far), 29.2f, 29.25f);

        enemy.TakeDamage(5000f, true, true);
        World.Run(1f);
        Assert.InRange(X(soldier) - stopped, 0.49f, 0.71f);

        // The trench: walk in to its middle and stay, holding fire until there; then walk out.
        var trench = Zone("Trench", "Untagged", X(soldier) + 1.5f).AddComponent<Trench>();
        World.Run(6f);
        var movement = soldier.GetComponent<Movement>();
        Assert.Equal(X(trench), X(soldier));
        Assert.True(movement.insideTrench && !movement.closeToTrenchPlayer);
        movement.soldierRetreatFromTrench = true;
        World.Run(1f);
        Assert.InRange(X(trench) - X(soldier), 0.49f, 0.71f);

        // Water behind kills a soldier outside a trench.
        Zone("Water", "Water", X(soldier) - 1f);
        World.Run(1f);
        Assert.Equal("WaterSoldierDeath", soldier.GetComponent<Animator>().CurrentState);
    }

    [Fact]
    public void ZoneTriggersUnderTheGameManagerPrepareTheLandingAndEndItWithTheCountdown()
    {
        Level();
        var soldier = Put("Soldier", "Player", 0f);
        var countdown = Scenes.Audio("Countdown");
        AudioManager.BattlefieldAudioManager.battlefieldAudioData.audioSource = countdown;
        AudioManager.BattlefieldAudioManager.MortarCountdownAudioClip = countdown.clip;
        var gameManager = World.Make<GameManager>("GameManager", ("currentZone", 3));
        PlayerController.aboutToLand = false;
        Zone("Future", "Future1", 0f).transform.SetParent(gameManager.transform);
        World.Run(0.1f);
        Assert.True(PlayerController.aboutToLand);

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
        World.Run(2.5f);
        Assert.Equal(40f, soldier.CurrentHealth);
        Assert.Equal(40f, enemy.CurrentHealth);

        soldier.GetComponent<Shooting>().BulletPS();
        enemy.GetComponent<EnemyShooting>().BulletPS();
        Assert.True(soldier.transform.Find("Bullets").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(enemy.transform.Find("Bullets").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(AudioManager.instance.sounds[0].isPlaying);
        Assert.True(Object.FindObjectOfType<DigitalRuby.SoundManagerNamespace.AudioManager>().GunSounds[0].isPlaying);

        Object.Destroy(enemy.gameObject);
        int attacks = 0;
        PlayerManager.animationAttack = () => attacks++;
        World.Run(0.1f);
        // As written, a held key fires together with the right mouse button.
        Input.SetKey(KeyCode.Space, true);
        Input.SetMouseButton(1, true);
        World.Run(0.5f);
        Assert.Equal(1, attacks);
        Assert.Equal("Base Layer.ShootPlayer", soldier.GetComponent<Animator>().CurrentState);
        Assert.True(PlayerManager.isShooting);
    }

    [Fact]
    public void AtZeroHealthASoldierDiesOnceIntoItsBodyFadesAndIsCounted()
    {
        Level();
        Put("Soldier", "Player", 0f);
        var enemy = Put("Rifleman", "Enemy", 2f, ("_maxHealth", 20f));
        var gassed = Put("A", "Player", -20f);
        Zone("Gas Cloud", "Gas", -20f);
        var burnt = Put("B", "Player", -40f);
        World.Run(0.1f);
        Assert.True(enemy.IsDead && gassed.IsDead);

        // The gassed soldier's body fades away by itself.
        Assert.True(EngineLoop.RunUntil(() => Count("Gassed A(Clone)") == 1, 2.1f));
        Assert.True(EngineLoop.RunUntil(() => Count("Gassed A(Clone)") == 0, 1.1f));

        // A flame sets a soldier on fire: it dies into its burning body and fades out.
        Zone("Flame", "Flamethrower", X(burnt));
        Assert.True(EngineLoop.RunUntil(() => Count("Burning B(Clone)") == 1, 2.2f));
        World.Run(0.5f);
        Assert.InRange(burnt.GetComponent<SpriteRenderer>().color.a, 0.4f, 0.6f);
        World.Run(0.6f);

        Assert.True(enemy == null && gassed == null && burnt == null);
        Assert.Equal(1, Count("Dead Rifleman(Clone)"));
        Assert.Equal(1, reported);
        Assert.Equal(1, BattleStatistics.UnitsKilled[0]);
        Assert.Equal(2, BattleStatistics.UnitsLost[0]);

        // Artillery's reduceHealth is taken as damage.
        var shelled = Put("C", "Player", -60f);
        shelled.reduceHealth += 2000;
        World.Run(0.1f);
        Assert.True(shelled.IsDead);
    }

    [Fact]
    public void DamageToADeadSoldierDoesNothing()
    {
        Level();
        var enemy = Put("Rifleman", "Enemy", 0f);
        enemy.TakeDamage(1000);
        World.Run(0.6f);
        enemy.TakeDamage(1000);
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
        Assert.Equal((10f, 100f), (enemy.CurrentShield, enemy.CurrentHealth));
        World.Run(1f);
        Assert.Equal((0f, 100f), (enemy.CurrentShield, enemy.CurrentHealth));
        World.Run(1f);
        Assert.Equal((0f, 80f), (enemy.CurrentShield, enemy.CurrentHealth));
    }

    [Fact]
    public void ATargetOutsideTheShootingDistanceIsNotShot()
    {
        Level();
        var soldier = Put("Soldier", "Player", 0f);
        var enemy = Put("Rifleman", "Enemy", 9f);
        World.Run(2f);
        Assert.Equal((100f, 100f), (soldier.CurrentHealth, enemy.CurrentHealth));
        Assert.False(soldier.GetComponent<Shooting>().isShooting || enemy.GetComponent<EnemyShooting>().isShooting);
        Assert.InRange(X(soldier), 0.9f, 1.5f);
    }
}
