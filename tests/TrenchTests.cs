/*
 * Drives trench behaviour through xUnit facts. Each test resets the shared static engine state
 * through World, places units and trenches at chosen x positions and advances the loop with
 * World.Run. It then checks positions, the per-type counts on the attack menu buttons, button
 * sprites, sounds and health. Buttons are pressed by calling OnPointerClick directly, so a press
 * takes effect at once, between runs. Run times add up within a test, so changing one Run shifts
 * the meaning of every later timing check.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static World;

public class TrenchTests
{
    /// <summary>
    /// A battlefield with what soldiers look up and the player's trench at 0.
    /// </summary>
    static Trench Field()
    {
        // Reset comes first because engine objects and PlayerPrefs are static and would otherwise
        // carry over from the previous test.
        World.Reset();
        LevelScene.Infantry();
        return TrenchScene.PlayerTrench(0f);
    }

    /// <summary>
    /// Positions the unit at y = z = 0 and activates it before fetching the component, so the unit
    /// is live for the next Run.
    /// </summary>
    static T Put<T>(GameObject unit, float x)
    {
        unit.transform.position = new Vector3(x, 0f, 0f);
        unit.SetActive(true);
        return unit.GetComponent<T>();
    }

    static Movement Rifleman(float x) => Put<Movement>(LevelScene.Soldier("Soldier", "Player", null), x);

    /// <summary>
    /// Passes true to include inactive children, since the type buttons stay inactive in the
    /// hierarchy while the attack menu is closed.
    /// </summary>
    static string Amount(Trench trench, int type) => trench.attackMenuSoldierButtons[type].GetComponentInChildren<TextMeshProUGUI>(true).text;

    /// <summary>
    /// Sends a click with null event data; it runs synchronously, outside the loop.
    /// </summary>
    static void Press(GameObject button) => button.GetComponent<Button>().OnPointerClick(null);

    static Sprite Shown(GameObject button) => button.GetComponent<Image>().sprite;

    [Fact]
    public void SoldiersHoldTheTrenchCountedByTypeAndTheNextTrenchTheyReachBecomesTheNearest()
    {
        var trench = Field();
        var next = TrenchScene.PlayerTrench(4f);
        // Only the trench at 0 keeps isFirstTrench, and the test expects it, not the one at 4, to
        // start as the nearest.
        next.isFirstTrench = false;
        var rifleman = Rifleman(-1.5f);
        var bayonet = Put<Movement>(LevelScene.Bayonet(), -1.6f);
        var mineLayer = Put<Transform>(LevelScene.MineLayer("Player"), 0f);
        World.Run(0.1f);
        Assert.True(trench.nearestTrench && !next.nearestTrench);

        World.Run(5f);
        Assert.Equal((0f, 0f), (X(rifleman), X(bayonet)));
        // Indices 0 and 1 each count one soldier, the rifleman and the bayonet, while indices 2
        // and 3 stay at zero.
        Assert.Equal(new[] { "1", "1", "0", "0" }, Enumerable.Range(0, 4).Select(i => Amount(trench, i)));
        // The mine layer, never counted, walks through and changes no count.
        Assert.True(X(mineLayer) > 1.5f);
        Assert.Equal("1", Amount(trench, 0));
        Assert.Empty(trench.soldiersInBattlefield);

        Press(trench.attackButton);
        World.Run(3f);
        Assert.Equal("0", Amount(trench, 0));
        // OrderBy puts false before true, so the rifleman comes first whatever order the list
        // holds.
        Assert.Equal(new[] { rifleman.gameObject, bayonet.gameObject }, trench.soldiersInBattlefield.OrderBy(s => s.name == "Bayonet"));
        World.Run(6f);
        // The rifleman stops exactly at the next trench's x of 4, and the nearest flag moves there
        // with him.
        Assert.Equal(4f, X(rifleman));
        Assert.True(next.nearestTrench && !trench.nearestTrench);
    }

    [Fact]
    public void TheAttackMenuSendsOneTypeAndNobodyGoesUntilTheAttackDelayHasRun()
    {
        var trench = Field();
        var rifleman = Rifleman(0f);
        var bayonet = Put<Movement>(LevelScene.Bayonet(), 0f);
        World.Run(0.5f);
        // Index 1 stands for every type button: all are hidden before the menu is opened.
        Assert.False(trench.attackMenuSoldierButtons[1].activeInHierarchy);

        Press(trench.attackMenuButton);
        Assert.True(trench.attackMenuSoldierButtons.All(b => b.activeInHierarchy));
        Assert.Same(trench.attackMenuButtonOpenSprite, Shown(trench.attackMenuButton));
        // Choosing index 1 plays the trench's sound, and the later attack sends only the bayonet.
        Press(trench.attackMenuSoldierButtons[1]);
        Assert.True(trench.GetComponent<AudioSource>().isPlaying);
        World.Run(2f);
        Press(trench.attackButton);
        World.Run(0.5f);
        Assert.True(X(bayonet) > 1f);
        // The rifleman, of the type not chosen, stays at 0 after that attack.
        Assert.Equal(0f, X(rifleman));

        World.Run(1f);
        // This press comes 1.5 seconds after the first one and sends the rifleman still in the
        // trench.
        Press(trench.attackButton);
        World.Run(1f);
        Assert.True(X(rifleman) > 0.4f);
        // A second press closes the menu and swaps back to the close sprite.
        Press(trench.attackMenuButton);
        Assert.False(trench.attackMenuSoldierButtons[0].activeInHierarchy);
        Assert.Same(trench.attackMenuButtonCloseSprite, Shown(trench.attackMenuButton));
    }

    [Fact]
    public void AFullTrenchSendsItsSoldiersOnUnlessLocked()
    {
        var trench = Field();
        Press(trench.lockUnlockButton);
        Assert.Same(trench.lockedButtonSprite, Shown(trench.lockUnlockButton));
        // Exactly manyPlayersInTrench riflemen, spaced 0.2 apart to the left of 0, fill the
        // trench.
        var soldiers = Enumerable.Range(0, Trench.manyPlayersInTrench).Select(i => Rifleman(-0.2f * i)).ToArray();
        World.Run(4f);
        // While the trench is locked, none leaves x = 0 even though it is full.
        Assert.All(soldiers, s => Assert.Equal(0f, X(s)));

        Press(trench.lockUnlockButton);
        Assert.Same(trench.unlockedButtonSprite, Shown(trench.lockUnlockButton));
        World.Run(2f);
        Assert.All(soldiers, s => Assert.True(X(s) > 0.9f));
    }

    [Fact]
    public void RetreatBringsTheAttackersBackIntoTheTrenchAndTakesTheHoldersOffTheField()
    {
        World.Reset();
        LevelScene.Infantry();
        var trench = TrenchScene.Build();
        // Both riflemen start at x = -4, where they end up again after the retreat.
        var soldiers = new[] { Rifleman(-4f), Rifleman(-4f) };
        World.Run(0.5f);
        Press(trench.attackButton);
        World.Run(3f);
        Assert.All(soldiers, s => Assert.True(X(s) > -3f));

        // The retreat buttons then rest for the attack delay: the second press is not taken.
        Press(trench.retreatFromBattlefieldButton);
        Press(trench.RetreatFromTrenchButton);
        World.Run(5f);
        // Both attackers come back to x = -4, inside the trench, and are counted again as type 0.
        Assert.All(soldiers, s => Assert.True(s.insideTrench && X(s) == -4f));
        Assert.Equal("2", Amount(trench, 0));
        Assert.Empty(trench.soldiersInBattlefield);

        Press(trench.RetreatFromTrenchButton);
        World.Run(8f);
        // Unity's overloaded == makes a destroyed object compare equal to null, so this checks
        // that both holders were destroyed.
        Assert.All(soldiers, s => Assert.True(s == null));
        Assert.Equal("0", Amount(trench, 0));
    }

    [Fact]
    public void EnemyArtilleryStrikesAHeldTrenchOncePerFireRateAndTheTrenchWithoutMenuHoldsLocksAndAttacks()
    {
        World.Reset();
        LevelScene.Infantry();
        Scenes.Make<GameManager>("GameManager", ("enemyArtilleryActivated", true));
        TrenchScene.PlayerTrench(-6f);
        var trench = TrenchScene.PlayerTrench(0f);
        var plain = TrenchScene.TrenchWithoutMenu(6f);
        var soldiers = new[] { Rifleman(0f), Rifleman(5f) };
        // After 9.9 seconds there has been no strike yet. The soldier starting at 5 has reached
        // the trench without a menu at 6, and both still have full health.
        World.Run(9.9f);
        Assert.Equal(6f, X(soldiers[1]));
        Assert.All(soldiers, s => Assert.Equal(100f, s.GetComponent<Health>().CurrentHealth));

        World.Run(0.3f);
        // By 10.2 seconds one explosion has fallen on each held trench, at 0 and at 6, and none on
        // the empty trench at -6. Each strike costs 30 health.
        Assert.Equal(new[] { 0f, 6f }, Object.FindObjectsOfType<Explosion>().Select(X).OrderBy(x => x));
        Assert.All(soldiers, s => Assert.Equal(70f, s.GetComponent<Health>().CurrentHealth));
        World.Run(9.6f);
        Assert.All(soldiers, s => Assert.Equal(70f, s.GetComponent<Health>().CurrentHealth));
        World.Run(0.3f);
        // The next strike lands between 19.8 and 20.1 seconds and takes health from 70 to 40.
        Assert.All(soldiers, s => Assert.Equal(40f, s.GetComponent<Health>().CurrentHealth));

        Press(plain.lockUnlockButton);
        Assert.Same(plain.lockedButtonSprite, Shown(plain.lockUnlockButton));
        // Even while locked, the attack button sends this trench's holder on; the soldier at 0
        // stays put.
        Press(plain.attackButton);
        Assert.True(plain.GetComponent<AudioSource>().isPlaying);
        World.Run(2f);
        Assert.True(X(soldiers[1]) > 6.9f);
        Assert.Equal(0f, X(soldiers[0]));
    }

    [Fact]
    public void EnemiesGatherInTheirTrenchAttackTogetherWithTheSoundAtMostOncePerWaitAndTheMortarFiresOnItsTimer()
    {
        World.Reset();
        LevelScene.Infantry();
        var trench = TrenchScene.EnemyTrench(0f);
        // The sound checked is the first entry of the audio manager's game and interface sounds.
        var whistle = Object.FindObjectOfType<DigitalRuby.SoundManagerNamespace.AudioManager>().GameAndUserInterfaceSounds[0];
        var mortar = Object.FindObjectOfType<TrenchEnemyMortar>().GetComponent<Animator>();
        Health Enemy(float x) => Put<Health>(LevelScene.Soldier("Rifleman", "Enemy", null), x);
        // The enemies stand 0.1 apart starting at 1.2, so Group(3) places them at 1.2, 1.3 and
        // 1.4.
        Health[] Group(int count) => Enumerable.Range(0, count).Select(i => Enemy(1.2f + 0.1f * i)).ToArray();
        var first = Group(2);
        World.Run(0.1f);
        Assert.True(mortar.GetBool("FireMortar"));
        // The trigger is cleared so that the later check sees only a new firing.
        mortar.ResetTrigger("FireMortar");
        World.Run(3f);
        Assert.Equal(2, trench.soldiersInTrench.Count);
        Assert.All(first, e => Assert.InRange(X(e), 0.9f, 1.3f));
        // Two gathered enemies do not attack: there is no sound and no new mortar firing.
        Assert.False(whistle.isPlaying || mortar.GetBool("FireMortar"));

        // A third enemy joins; within 0.2 seconds the group attacks with the sound, and 2.4
        // seconds later all three are left of 0.5.
        first = first.Append(Enemy(1.2f)).ToArray();
        World.Run(0.2f);
        Assert.True(whistle.isPlaying);
        World.Run(2.4f);
        Assert.All(first, e => Assert.True(X(e) < 0.5f));
        Assert.True(mortar.GetBool("FireMortar"));

        // A group that gathers within the wait goes without the sound; one after it with it.
        var second = Group(3);
        World.Run(0.2f);
        Assert.All(second, e => Assert.False(e.GetComponent<EnemyMovement>().insideTrench));
        Assert.False(whistle.isPlaying);
        World.Run(2.5f);
        // This group gathers 2.9 seconds after the previous one and does get the sound.
        Group(3);
        World.Run(0.2f);
        Assert.True(whistle.isPlaying);
    }

    [Fact]
    public void AttackButtonsShowTheCampaignsSpritesOrInAUserLevelThoseOfTheChosenCountry()
    {
        World.Reset();
        LevelScene.Infantry();
        // With BattlefieldCharacter set to 3, the first button shows the Russian Rifleman sprite.
        PlayerPrefs.SetInt("BattlefieldCharacter", 3);
        var trench = TrenchScene.Build();
        World.Run(0.1f);
        Assert.Equal("Russian Rifleman", Shown(trench.attackMenuSoldierButtons[0]).name);

        World.Reset();
        LevelScene.Infantry();
        // The UserCreatedLevels flag, the custom level manager and levelPlayerCountry 6 make
        // buttons 0 and 4 show the USA sprites.
        PlayerPrefs.SetInt("UserCreatedLevels", 1);
        Scenes.Make<CustomLevelManager>("Custom Level");
        CustomLevelManager.levelPlayerCountry = 6;
        trench = TrenchScene.Build();
        // The creative retreat zone takes retreating soldiers off the field too.
        var soldier = Rifleman(-8f);
        soldier.soldierRetreatFromTrench = true;
        World.Run(0.1f);
        Assert.Equal(new[] { "USA Rifleman", "USA Tank" }, new[] { 0, 4 }.Select(i => Shown(trench.attackMenuSoldierButtons[i]).name));
        // The retreating soldier at -8 is destroyed within 0.1 seconds.
        Assert.True(soldier == null);
    }
}
