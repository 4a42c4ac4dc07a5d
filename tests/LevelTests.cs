/*
 * Tests level play: funds, unit buttons and purchases, enemy waves, winning and losing, pause and
 * scene changes, statistics carried between levels, and bosses, sentries and artillery. Load
 * resets the world, optionally reloads saved player prefs, and registers a scene whose builder
 * hands back the Level that describes it. It then loads that scene and runs 0.1 s. Kill deals 1000
 * damage to each unit, and Spawned finds active clones by name. Tests use these to trace how
 * counts, money and flags such as GameManager.IsWon change as the world runs.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static World;

public class LevelTests
{
    static Level Load(bool keepSavedPrefs = false, int scene = 1)
    {
        World.Reset();
        if (keepSavedPrefs)
        {
            // The reload comes after the reset, so prefs saved by an earlier load, as in the
            // statistics test, come back for this one.
            PlayerPrefs.Reload();
        }
        Level level = null;
        // The builder runs when the scene loads and stores the built level in this local, so level
        // is only set once LoadScene has run.
        SceneManager.RegisterScene(scene, "Level " + scene, () => level = LevelScene.Build());
        SceneManager.LoadScene(scene);
        World.Run(0.1f);
        return level;
    }

    static void Kill(params Health[] units)
    {
        foreach (var unit in units)
        {
            // 1000 damage is used as enough to kill any unit in these levels.
            unit.TakeDamage(1000f, true, true);
        }
    }

    /// <summary>
    /// Matches name plus "(Clone)" exactly, so units placed under the bare name are not counted.
    /// </summary>
    static Health[] Spawned(string name) => Object.FindObjectsOfType<Health>().Where(h => h.name == name + "(Clone)").ToArray();

    [Fact]
    public void FundsArePaidAtOnceThenEveryRepeatAndAddMoneyShows()
    {
        // Funds start at 10 and read 20 after 5 s. AddMoney shows at once: 20 + 7 = 27.
        var money = Load().Money;
        Assert.Equal("Funds: 10", money.fundsText.text);

        World.Run(5f);
        Assert.Equal("Funds: 20", money.fundsText.text);

        money.AddMoney(7);
        Assert.Equal("Funds: 27", money.fundsText.text);
    }

    [Fact]
    public void UserLevelFundsStayAtStartMoneyUntilTheLevelStarts()
    {
        World.Reset();
        // UserCreatedLevels 1 with start money 40 keeps funds at 40 through 6 s. Once levelStarted
        // is set, 5 s adds 10.
        PlayerPrefs.SetInt("UserCreatedLevels", 1);
        PlayerPrefs.SetInt("BattlefieldStartMoney", 40);
        var custom = Scenes.Make<CustomLevelManager>("Custom Level", ("mapTypes", new CustomLevelManager.MapType[0]), ("weatherTypes", new GameObject[0]));
        custom.tag = "CustomLevel";
        var money = LevelScene.MoneyManager();

        World.Run(6f);
        Assert.Equal("Funds: 40", money.fundsText.text);

        custom.levelStarted = true;
        World.Run(5f);
        Assert.Equal("Funds: 50", money.fundsText.text);
    }

    [Fact]
    public void UnitButtonsShowNormalCantAffordOrLocked()
    {
        var level = Load();
        // At 10 funds the rifleman shows can't-afford and the excluded unit shows locked. At 20
        // funds, 5 s later, the rifleman turns normal. Including the locked unit switches it to
        // normal within 0.1 s.
        Sprite Shown(UnitID button) => button.GetComponent<Image>().sprite;
        Assert.Same(level.Rifleman.cantAffordUnitSprite, Shown(level.Rifleman));
        Assert.Same(level.Locked.lockedUnitSprite, Shown(level.Locked));

        World.Run(5f);
        Assert.Same(level.Rifleman.normalUnitSprite, Shown(level.Rifleman));
        Assert.Same(level.Locked.lockedUnitSprite, Shown(level.Locked));

        level.Locked.includeUnit = true;
        World.Run(0.1f);
        Assert.Same(level.Locked.normalUnitSprite, Shown(level.Locked));
    }

    [Fact]
    public void FundsBelowThePriceKeepTheButtonCantAfford()
    {
        var level = Load();
        // Even after 20 s the expensive unit's price is still above the funds.
        World.Run(20f);
        Assert.Same(level.Expensive.cantAffordUnitSprite, level.Expensive.GetComponent<Image>().sprite);
    }

    [Fact]
    public void IncludedTypesSpawnInWavesInsideTheBoundsAndEveryEnemyIsCounted()
    {
        var level = Load();
        // Nothing by 9.8 s. The first rifleman appears by 10 s, near the spawner's x and within 2
        // of the centre line.
        World.Run(9.8f);
        Assert.Empty(Spawned("Rifleman"));

        World.Run(0.2f);
        var first = Spawned("Rifleman");
        Assert.Single(first);
        // Spawned at the handler's x, they have begun walking toward the player.
        Assert.All(first, h => Assert.InRange(h.transform.position.x, 11.8f, 12f));
        Assert.All(first, h => Assert.InRange(h.transform.position.y, -2f, 2f));

        // At 40 s a second rifleman has arrived, 30 s after the first, and no tank yet.
        World.Run(30f);
        var all = Spawned("Rifleman");
        Assert.Equal(2, all.Length);
        Assert.Empty(Spawned("Tank"));

        // With the start enemies and the second rifleman dead but the first rifleman alive, the
        // level is not won. Killing that one wins within 2.1 s.
        Kill(level.StartEnemies);
        Kill(all.Skip(1).ToArray());
        World.Run(2.1f);
        Assert.False(GameManager.IsWon);

        Kill(all[0]);
        World.Run(2.1f);
        Assert.True(GameManager.IsWon);
    }

    [Fact]
    public void LevelOneIsWonWithItsOwnFundsByBuyingEachUnitInTurnAndAttackingFromTheLockedTrench()
    {
        var level = Load();
        var trench = Object.FindObjectOfType<Trench>();
        // The trench is locked before the loop starts.
        trench.SendMessage("LockUnlockClicked");
        // Only included buttons, cheapest first.
        var buttons = level.Buttons.Where(b => b.includeUnit).OrderBy(b => b.unitPrice).ToArray();
        // Each simulated second it buys from the next button in turn if funds cover its price,
        // cycling through bought % length. From the second half-minute on, it orders an attack at
        // 45, 75 and 105 s. The loop ends at 120 s or on a win.
        for (int second = 1, bought = 0; second <= 120 && !GameManager.IsWon; second++)
        {
            World.Run(1f);
            LevelScene.PlayClips();
            if (level.Money.funds >= buttons[bought % buttons.Length].unitPrice)
            {
                buttons[bought++ % buttons.Length].AssignID();
            }
            if (second % 30 == 15 && second > 30)
            {
                trench.SendMessage("AttackButtonClicked");
            }
        }
        Assert.True(GameManager.IsWon);
    }

    [Fact]
    public void AnEnemyNotYetDeadIsNotRemovedFromTheCount()
    {
        var level = Load();
        Kill(level.StartEnemies[0], level.StartEnemies[1]);
        World.Run(2.1f);

        // The event carries the third start enemy while it is still alive. It must not count as
        // removed, so the level stays unwon and the next-level menu stays hidden.
        GameManager.OnEnemyDeath(new EnemyShip { Health = level.StartEnemies[2] });
        Assert.False(GameManager.IsWon);
        Assert.False(level.GameManager.nextLevelMenu.activeSelf);
    }

    [Fact]
    public void KillingEveryEnemyWinsStoresTheLevelAndShowsTheNewUnit()
    {
        var level = Load();
        var gameManager = level.GameManager;
        Kill(level.StartEnemies);
        // The death effect must appear within 2.1 s of the kills, and 2.1 s more lets the win be
        // processed.
        Assert.True(EngineLoop.RunUntil(() => level.DeathEffect.gameObject.activeSelf, 2.1f));
        World.Run(2.1f);

        Assert.True(GameManager.IsWon);
        Assert.True(gameManager.nextLevelMenu.activeSelf);
        // One completed level is stored under TOTAL_LEVELS_COMPLETED_STR_KEY.
        Assert.Equal(1, PlayerPrefs.GetInt(GameManager.TOTAL_LEVELS_COMPLETED_STR_KEY));
        Assert.True(gameManager.unlockedUnitUI.activeSelf && gameManager.unlockedUnitButton.activeSelf);

        // Clicking the unlocked-unit button hides both its panel and itself.
        gameManager.UnlockedUnitButtonClick();
        World.Run(0.1f);
        Assert.False(gameManager.unlockedUnitUI.activeSelf || gameManager.unlockedUnitButton.activeSelf);

        // The fades end by hiding each enemy; the wave due at 10 s arrives idle.
        World.Run(7f);
        Assert.All(level.StartEnemies, e => Assert.False(e.gameObject.activeSelf));
        var late = Spawned("Rifleman");
        Assert.NotEmpty(late);
        var positions = late.Select(e => e.transform.position.x).ToArray();
        // After a win the late riflemen's x is unchanged a second later.
        World.Run(1f);
        Assert.Equal(positions, late.Select(e => e.transform.position.x));
        NoErrors();
    }

    [Fact]
    public void TheFirstEnemyAtTheLineLosesAndPlaysTheSoundOnce()
    {
        var level = Load();
        var sound = level.Line.GetComponent<AudioSource>();
        // The first start enemy on the line loses the game at once, with the menu and the sound.
        // After the menu is hidden, a second enemy on the line plays no sound and shows no menu.
        level.StartEnemies[0].transform.position = level.Line.transform.position;
        World.Run(0.1f);
        Assert.True(GameManager.IsLost);
        Assert.True(level.Line.LostGameMenu.activeSelf);
        Assert.True(sound.isPlaying);

        World.Run(2.5f);
        level.Line.LostGameMenu.SetActive(false);
        level.StartEnemies[1].transform.position = level.Line.transform.position;
        World.Run(0.1f);
        Assert.False(sound.isPlaying);
        Assert.False(level.Line.LostGameMenu.activeSelf);
    }

    [Fact]
    public void PauseFreezesAndResumeMuteAndRestartDoWhatTheySay()
    {
        var level = Load();
        var gameManager = level.GameManager;
        var menuAnimator = gameManager.pauseMenu.GetComponent<PauseMenu>().animator;
        gameManager.PauseButtonClicked();
        // Funds stay at 10 through 6 s of pause, then reach 20 in the 5 s after Resume.
        World.Run(6f);
        Assert.True(gameManager.pauseMenu.activeSelf && GameManager.gameIsPaused);
        Assert.Equal("Funds: 10", level.Money.fundsText.text);

        gameManager.ResumeButtonClicked();
        World.Run(5f);
        Assert.False(gameManager.pauseMenu.activeSelf);
        Assert.Equal("Funds: 20", level.Money.fundsText.text);
        gameManager.PauseButtonClicked();
        // Pausing again leaves the menu animator's hide flag false.
        Assert.False(menuAnimator.GetBool("hide"));

        gameManager.SoundButtonClicked();
        Assert.Equal(0f, AudioListener.volume);
        Assert.Same(gameManager.soundButtonMuted, gameManager.SoundButton.sprite);
        gameManager.SoundButtonClicked();
        Assert.Equal(1f, AudioListener.volume);

        // Restart destroys the current GameManager and must leave the time scale at 1 with the
        // pause flag cleared.
        gameManager.RestartButtonClicked();
        Assert.True(gameManager == null);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GameManager.gameIsPaused);
    }

    [Fact]
    public void BuyingAUnitSpendsItsPriceSpawnsItAndCountsTheMoneySpent()
    {
        var level = Load();
        World.Run(5f);
        // Funds are 20 before the two presses and 5 after, so 15 is spent in all. Both the battle
        // and the total statistics show 15, and two soldiers were spawned.
        level.Rifleman.AssignID();
        level.Rifleman.AssignID();
        Assert.Equal("Funds: 5", level.Money.fundsText.text);
        Assert.Equal(2, Spawned("Soldier").Length);

        level.Battle.DisplayStatistics();
        level.Totals.DisplayStatistics();
        Assert.Equal(("15", "15"), (level.Battle.moneySpentTextUI.text, level.Totals.moneySpentTextUI.text));
    }

    [Fact]
    public void MainMenuAndNextLevelFromThePauseMenuLoadThroughTheSceneLoader()
    {
        var level = Load();
        SceneManager.RegisterScene(0, "Main Menu");
        level.GameManager.PauseButtonClicked();
        level.GameManager.MainMenuButtonClicked();
        // Each button must reach its scene within 1 s through the loader. Main menu also leaves
        // the time scale at 1.
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 0, 1f));
        Assert.Equal(1f, Time.timeScale);

        level = Load();
        SceneManager.RegisterScene(2, "Level 2");
        level.GameManager.NextLevelButtonClicked();
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 1f));
    }

    [Fact]
    public void RestartInAnOnlineLevelGoesThroughOnlineCreativeMode()
    {
        var level = Load();
        // Marks the level as online creative play. Restart must still destroy the GameManager and
        // clear the pause state.
        level.Online.isPlayingCreativeMode = true;
        level.GameManager.PauseButtonClicked();

        level.GameManager.RestartButtonClicked();
        Assert.True(level.GameManager == null);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GameManager.gameIsPaused);
    }

    [Fact]
    public void StatisticsCountKillsLossesAndTimeAndTotalsCarryToTheNextLevel()
    {
        // Points persistent storage at a newly created temp directory for this test's saved
        // totals.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        var level = Load();
        // Language 1 changes the unit names that the statistics print.
        PlayerPrefs.SetInt("Language", 1);
        // Two enemies and one player soldier die, so two unit types show one kill each and one
        // type shows one loss.
        Kill(level.StartEnemies[0], level.StartEnemies[1], level.Soldier);
        World.Run(2.9f);

        level.Battle.DisplayStatistics();
        Assert.Equal("Lufttransport\nKrypskyttar\n", level.Battle.unitsTextUI.text);
        Assert.Equal("1\n1\n", level.Battle.unitsKilledTextUI.text);
        Assert.Equal("1\n0\n", level.Battle.unitsLostTextUI.text);
        NoErrors();

        // The pause broadcast is expected to store the totals that the next Load brings back
        // through the prefs reload.
        EngineLoop.Broadcast("OnApplicationPause", true);
        level = Load(keepSavedPrefs: true);
        Kill(level.StartEnemies[0]);
        World.Run(2.1f);

        level.Totals.DisplayStatistics();
        Assert.True(level.Totals.statisticsPanel.activeSelf);
        Assert.Equal("Gevärsskyttar\nFordon\n", level.Totals.unitsTextUI.text);
        Assert.Equal("2\n1\n", level.Totals.unitsKilledTextUI.text);
        Assert.Equal("1\n0\n", level.Totals.unitsLostTextUI.text);
        // Time played adds both runs: 0.1 + 2.9 = 3.0 s and 0.1 + 2.1 = 2.2 s, 5.2 s in all, shown
        // as 00:00:05.
        Assert.Equal("00:00:05", level.Totals.timePlayedTextUI.text);
        NoErrors();
    }

    [Fact]
    public void WinningAndPressingNextOpensTheNextLevelAndTheMenuShowsTheProgress()
    {
        World.Reset();
        Scenes.Register();
        // DoingBuild 1 is stored before scene 1 is loaded from the registered scenes.
        PlayerPrefs.SetInt("DoingBuild", 1);
        SceneManager.LoadScene(1);
        World.Run(0.1f);
        Kill(Object.FindObjectsOfType<Health>().Where(h => h.CompareTag("Enemy")).ToArray());
        Assert.True(EngineLoop.RunUntil(() => GameManager.IsWon, 2.5f));

        Object.FindObjectOfType<GameManager>().NextLevelButtonClicked();
        Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "Level 2", 1f));
        // From Level 2 the next scene to load is 3. At the last level it is 0.
        Assert.Equal(3, Object.FindObjectOfType<GameManager>().nextSceneLoad);
        SceneManager.LoadScene(Levels.MAX_LEVELS);
        Assert.Equal(0, Object.FindObjectOfType<GameManager>().nextSceneLoad);

        SceneManager.LoadScene(0);
        World.Run(0.05f);
        // The menu shows one of five levels completed, opens Level2 and keeps Level3 locked.
        Assert.Equal("1 / 5", GameObject.Find("britishProgress").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.True(GameObject.Find("Level2").GetComponent<Button>().interactable);
        Assert.False(GameObject.Find("Level3").GetComponent<Button>().interactable);
    }

    [Fact]
    public void ABossDyingLastIsCutFromTheNodeAndWinsTheLevel()
    {
        var level = Load();
        // Stops the enemy manager's coroutines so no new enemies arrive while the boss is tested.
        level.Enemies.StopAllCoroutines();
        var boss = level.StartEnemies.Single(e => e.IsBoss);
        Kill(level.StartEnemies.Where(e => e != boss).ToArray());
        World.Run(2.1f);
        Assert.False(GameManager.IsWon);

        // A boss that is not tagged Enemy is cut too.
        Kill(boss, SoldierTests.Put("Soldier", "Player", -20f, ("IsBoss", true)));
        Assert.True(EngineLoop.RunUntil(() => GameManager.IsWon, 2.1f));
        World.Run(2.1f);
        // Both bosses, the enemy one and the player-side one, count as cuts on the current node,
        // giving 2.
        Assert.Equal(2, GameManager.CurrentNode.Cuts);
        NoErrors();
    }

    [Fact]
    public void TheSentryShootsThePlayersUnitsInItsLineUntilTheyShootItDownIntoItsBody()
    {
        Load();
        SoldierTests.Put("Soldier", "Player", 0f, ("_maxHealth", 1000f));
        // The player's gas cloud in its line of fire is a visible cloud that it shoots at.
        var gas = HeavyScene.Gas("Player");
        (gas.transform.position, gas.GetComponent<Rigidbody2D>().velocity) = (new Vector3(1f, 0f, 0f), Vector2.zero);
        gas.SetActive(true);
        var sentry = GameObject.Find("Sentry");
        // Within 10 s the sentry is destroyed, GameDataManager's health has dropped below 100, and
        // one dead sentry body is left.
        Assert.True(EngineLoop.RunUntil(() => sentry == null, 10f));
        Assert.True(GameDataManager.instance.health < 100);
        Assert.Equal(1, Count("Dead Sentry(Clone)"));
        NoErrors();
    }

    [Fact]
    public void FromLevelThreeTheEnemysArtilleryShellsTheHeldTrench()
    {
        foreach (int scene in new[] { 2, 3 })
        {
            Load(scene: scene);
            SoldierTests.Put("Soldier", "Player", -4f, ("_maxHealth", 1000f));
            // Only scene 3 is expected to start an artillery strike within 11 s against the
            // soldier at x -4.
            Assert.Equal(scene == 3, EngineLoop.RunUntil(() => GameObject.Find("Artillery Strike(Clone)") != null, 11f));
        }
    }

    [Fact]
    public void EveryIncludedUnitButtonPlacesItsOwnUnits()
    {
        var level = Load();
        // 1000 extra covers every included button, so each press spawns amountOfUnitsToSpawn of
        // its own unit.
        level.Money.AddMoney(1000);
        var spawner = Object.FindObjectOfType<SoldierSpawner>();
        foreach (var button in level.Buttons.Where(b => b.includeUnit))
        {
            button.AssignID();
            Assert.Equal(button.amountOfUnitsToSpawn, Spawned(spawner.units[button.UnitIdentification].name).Length);
        }
        Assert.NotEmpty(Spawned("Tank"));
        // Funds left: 1000 added + 10 at start - the sum of the included prices.
        Assert.Equal(1000 + 10 - level.Buttons.Where(b => b.includeUnit).Sum(b => b.unitPrice), level.Money.funds);
        World.Run(1f);
        NoErrors();
    }
}
