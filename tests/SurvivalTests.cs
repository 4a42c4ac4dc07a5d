/*
 * Plays the survival scenes end to end: side selection, wave growth and payouts, touch-aimed
 * weapons, the shop, and the loss with its single retry. Load resets World, writes the PlayerPrefs
 * the survival scene reads and registers the scenes. It then loads build index 1, runs briefly and
 * returns the WeaponManager. The helpers find texts and objects by name, list living enemies, wait
 * for the next spawn and turn a world point into a mouse press, so the tests read all state
 * through scene object names.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SurvivalTests
{
    static WeaponManager Load()
    {
        World.Reset();
        // The allies' highscore key written here is the one that
        // FirstEnemyAcrossEndsTheRunWithOneRetry reads back.
        PlayerPrefs.SetInt("CampaignSelection", 5);
        PlayerPrefs.SetString("SurvivalHighscoreSaveName", "SurvivalHighscoreAllies");
        Scenes.Register();
        SceneManager.LoadScene(1);
        World.Run(0.05f);
        return Object.FindObjectOfType<WeaponManager>();
    }

    static string Text(string name) => GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;

    /// <summary>
    /// GameObject.Find skips inactive objects, so an inactive panel counts as not shown.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Dead enemies are excluded, so a just-killed enemy stops counting at once.
    /// </summary>
    static Health[] Enemies() => Object.FindObjectsOfType<Health>().Where(h => h.CompareTag("Enemy") && !h.IsDead).ToArray();

    static Health NextEnemy()
    {
        // Fails the test if no enemy spawns within ten seconds.
        Assert.True(EngineLoop.RunUntil(() => Enemies().Length > 0, 10f));
        return Enemies()[0];
    }

    /// <summary>Holds the mouse down (or lets it go) over a point of the world.</summary>
    static void Press(Vector3 world, bool down = true)
    {
        // The world point is converted to the screen coordinates that Input.mousePosition holds.
        Input.mousePosition = SurvivalScene.ScreenPoint(world);
        Input.SetMouseButton(0, down);
    }

    [Fact]
    public void SideButtonsShowTheirHighscoreAndStartSurvival()
    {
        World.Reset();
        Scenes.Register();
        PlayerPrefs.SetInt("DoingBuild", 1);
        PlayerPrefs.SetInt("SurvivalHighscoreAllies", 7);
        SceneManager.LoadScene(0);
        World.Run(0.05f);
        // Each side's button shows its saved highscore, and 0 where none is saved.
        Assert.Equal(("7", "0"), (Text("Allies Highscore"), Text("Central Powers Highscore")));

        GameObject.Find("Survival Central Powers").GetComponent<SurvivalSelectCountryBtn>().SelectCountryBtnClicked();
        World.Run(0.05f);
        // Choosing Central Powers writes CampaignSelection 6, BattlefieldCharacter 1 and that
        // side's highscore key, then loads build index 1.
        Assert.Equal((6, 1, "SurvivalHighscoreCentralPowers", 1), (PlayerPrefs.GetInt("CampaignSelection"), PlayerPrefs.GetInt("BattlefieldCharacter"), PlayerPrefs.GetString("SurvivalHighscoreSaveName"), SceneManager.GetActiveScene().buildIndex));
        // Survival runs SurvivalEnemyGameHandler in place of EnemyGameHandler.
        Assert.NotNull(Object.FindObjectOfType<SurvivalEnemyGameHandler>());
        Assert.Null(Object.FindObjectOfType<EnemyGameHandler>());
    }

    [Fact]
    public void WavesGrowWhenClearedAndPayMoneyAndPoints()
    {
        var weapons = Load();
        var money = Object.FindObjectOfType<MoneyManager>();
        var waves = Object.FindObjectOfType<WaveManager>();
        // fundsRate 0 leaves only the wave payout, which is 8 in ten seconds at wave 1.
        money.fundsRate = 0;
        int funds = money.funds;
        World.Run(10f);
        Assert.Equal(funds + 8, money.funds);

        // Wave 1 has two enemies. Killing both starts wave 2 with four enemies and 10 survival
        // points.
        Assert.Equal(("1", "2"), (Text("Wave"), Text("Enemies Left")));
        NextEnemy().TakeDamage(1000);
        NextEnemy().TakeDamage(1000);
        World.Run(0.1f);
        Assert.Equal((2, "4", "10"), (waves.currentWave, Text("Enemies Left"), Text("Survival Points")));

        // At wave 16 the payout rises to 10 in ten seconds.
        waves.currentWave = 16;
        funds = money.funds;
        World.Run(10f);
        Assert.Equal(funds + 10, money.funds);

        // A user level played as survival (the creative setup after a side was chosen) pays the
        // money per wave typed in its setup.
        EditorTests.Open(("CampaignSelection", 5));
        EditorTests.Place("Bunker");
        GameObject.Find("BattlefieldDifficulty Button").GetComponent<ButtonID>().RadioButtonClicked(0);
        // Its waves wait for Play.
        World.Run(5f);
        Assert.Empty(Enemies());
        Object.FindObjectOfType<CustomLevelManager>().PlayButtonClicked();
        NextEnemy();
        // The manager is fetched again through Instance for the newly opened level.
        money = MoneyManager.Instance;
        money.fundsRate = 0;
        funds = money.funds;
        World.Run(10f);
        // The setup's money gives 7 in ten seconds.
        Assert.Equal(funds + 7, money.funds);
    }

    [Fact]
    public void WeaponFiresWhereTouchedCountsAmmoAndReloads()
    {
        var weapons = Load();
        var enemy = NextEnemy();
        // Waits until the enemy is left of x 8, so that the press lands on it.
        EngineLoop.RunUntil(() => enemy.transform.position.x < 8f, 20f);
        Press(enemy.transform.position);
        World.Run(0.1f);
        Assert.True(weapons.hitEffect.isPlaying && weapons.firingAudioSource.isPlaying);
        Assert.Equal(Color.red, weapons.hitEffect.main.startColor.color);
        // The red hit effect plays within 0.1 units of the enemy.
        Assert.True(Vector2.Distance(enemy.transform.position, weapons.hitEffect.transform.position) < 0.1f);
        // The rifle fires once a touch, however long it is held.
        World.Run(1.5f);
        // A hold of 1.6 seconds fires one 50-damage shot and uses one of 5 rounds.
        Assert.Equal((50f, "4 / 5"), (enemy.CurrentHealth, Text("Ammo")));

        // No shot over the interface.
        Input.SetMouseButton(0, false);
        World.Run(0.05f);
        Input.mousePosition = weapons.weaponMenuBtn.transform.position;
        Input.SetMouseButton(0, true);
        World.Run(0.05f);
        Assert.Equal("4 / 5", Text("Ammo"));
        Input.SetMouseButton(0, false);

        // The machine gun fires 8 shots a second while held, then reloads at zero for its reload time.
        weapons.ChangeWeapon(weapons.survivalWeapons[1]);
        Press(new Vector3(11f, 0f, 0f));
        World.Run(1f);
        // Eight or nine shots land in the first second, depending on frame timing.
        Assert.Contains(Text("Ammo"), new[] { "12 / 20", "11 / 20" });
        Assert.True(EngineLoop.RunUntil(() => Text("Reload Indicator") == "Reloading...", 2f));
        Assert.Equal("0 / 20", Text("Ammo"));
        Input.SetMouseButton(0, false);
        // Reloading takes about four seconds: the magazine is still empty at 3.9 seconds and full
        // by 4.1, with the indicator cleared.
        World.Run(3.9f);
        Assert.Equal("0 / 20", Text("Ammo"));
        World.Run(0.2f);
        Assert.Equal(("20 / 20", ""), (Text("Ammo"), Text("Reload Indicator")));

        // The rifle kept its rounds; the reload button reloads it, and firing with no ammo reloads instead.
        weapons.ChangeWeapon(weapons.survivalWeapons[0]);
        weapons.ReloadBtnClicked();
        EngineLoop.Frame();
        // The rifle still holds the 4 rounds it had. The reload shows on the next frame and
        // finishes within about two seconds.
        Assert.Equal(("4 / 5", "Reloading..."), (Text("Ammo"), Text("Reload Indicator")));
        World.Run(2.05f);
        Assert.Equal("5 / 5", Text("Ammo"));
        weapons.AmmoLeft = 0;
        Press(enemy.transform.position);
        World.Run(0.1f);
        // With AmmoLeft at 0 the press reloads instead of firing, so the enemy stays at 50.
        Assert.Equal((50f, "Reloading..."), (enemy.CurrentHealth, Text("Reload Indicator")));

        var scope = weapons.sniperScopeImg.gameObject;
        // Each call toggles the scope image.
        weapons.SniperModeHideShow();
        Assert.True(scope.activeSelf);
        weapons.SniperModeHideShow();
        Assert.False(scope.activeSelf);
    }

    [Fact]
    public void ShopBuysWeaponsWithPointsAndDefencesWithFunds()
    {
        var weapons = Load();
        // The menu may start inactive, which GameObject.Find cannot see, so inactive transforms
        // are searched as well.
        var menu = GameObject.Find("Weapon Menu") ?? Object.FindObjectsOfType<Transform>(true).First(t => t.name == "Weapon Menu").gameObject;
        weapons.WeaponMenuHideShow(menu);
        Assert.True(menu.activeSelf);
        var (rifle, machineGun) = (weapons.survivalWeapons[0], weapons.survivalWeapons[1]);
        // The rifle is owned and shows Equip; the machine gun shows its price of 30.
        Assert.Equal(("Equip", "30"), (Text("Rifle Buy Text"), Text("Machine Gun Buy Text")));

        // Without enough points nothing changes.
        machineGun.BuyEquipWeapon();
        Assert.Equal((0, 0, rifle), (weapons.SurvivalPoints, PlayerPrefs.GetInt(machineGun.weaponSaveName), weapons.survivalWeaponSelected));

        weapons.SurvivalPoints = 40;
        // With 40 points the purchase costs 30, stores 1 under the weapon's save name and equips
        // the weapon.
        machineGun.BuyEquipWeapon();
        Assert.Equal((10, 1, machineGun), (weapons.SurvivalPoints, PlayerPrefs.GetInt(machineGun.weaponSaveName), weapons.survivalWeaponSelected));
        // The equipped weapon's button is disabled and the other's is enabled. The buy sound
        // becomes the button's clip, and the currency icon is hidden.
        Assert.Equal(("Equip", false, true), (Text("Machine Gun Buy Text"), machineGun.buyEquipBtn.interactable, rifle.buyEquipBtn.interactable));
        Assert.Same(weapons.buySound, machineGun.GetComponent<AudioSource>().clip);
        Assert.False(Shown("Machine Gun Currency"));
        weapons.WeaponMenuHideShow(menu);
        Assert.False(menu.activeSelf);

        // A defence: can't afford, then bought and placed where released.
        var defence = Object.FindObjectOfType<SurvivalPlacableObject>();
        var money = Object.FindObjectOfType<MoneyManager>();
        int funds = money.funds;
        defence.BuyPlaceableObject();
        // The error text and sound appear and are gone after about two seconds.
        Assert.True(Shown("Cant Afford") && defence.buyItemErrorSound.isPlaying);
        World.Run(2.1f);
        Assert.False(Shown("Cant Afford"));
        money.AddMoney(20);
        funds = money.funds;
        Press(new Vector3(-3f, 1f, 0f));
        // The mouse is held before buying. The defence is placed where the mouse is released, at
        // -4, 1, for 20 funds.
        defence.BuyPlaceableObject();
        World.Run(0.1f);
        Press(new Vector3(-4f, 1f, 0f), false);
        World.Run(0.1f);
        Assert.Equal(funds - 20, money.funds);
        var sandbags = GameObject.Find("Sandbags(Clone)");
        Assert.True(Vector2.Distance(new Vector2(-4f, 1f), sandbags.transform.position) < 0.01f);
    }

    [Fact]
    public void FirstEnemyAcrossEndsTheRunWithOneRetry()
    {
        Load();
        // Clearing wave 1 means the run ends with one wave survived.
        NextEnemy().TakeDamage(1000);
        NextEnemy().TakeDamage(1000);
        var line = Object.FindObjectOfType<EnemyCollisionWinSurvival>();
        // An enemy crossing the line within 60 seconds offers the retry rather than the final
        // menu.
        Assert.True(EngineLoop.RunUntil(() => line.retryWaveUsed, 60f));
        Assert.Equal("Waves survived: 1", Text("You Survived"));
        Assert.Equal(1, PlayerPrefs.GetInt("SurvivalHighscoreAllies"));
        Assert.True(Shown("Retry Wave Panel") && Shown("New Highscore") && !Shown("Lost Survival Menu") && !Shown("Weapon Menu Button"));

        // The retry's ad: one that fails to show leaves the run lost, a watched one resumes it.
        Yodo1.MAS.Yodo1U3dRewardAd.FailOpen = true;
        World.Press("Retry Wave Panel/Retry Button");
        // A failed ad leaves the panel up and the game lost.
        Assert.True(Shown("Retry Wave Panel") && GameManager.IsLost);
        Yodo1.MAS.Yodo1U3dRewardAd.FailOpen = false;
        World.Press("Retry Wave Panel/Retry Button");
        World.Run(0.1f);
        Assert.Empty(Enemies());
        Assert.True(!Shown("Retry Wave Panel") && Shown("Weapon Menu Button") && line.survivalRevivalAudioSource.isPlaying);
        // The resumed wave starts with no enemies on the field and 4 left to come.
        Assert.Equal("4", Text("Enemies Left"));

        // The retry is not offered a second time: the final menu shows.
        Assert.True(EngineLoop.RunUntil(() => Shown("Lost Survival Menu"), 60f));
        Assert.True(!Shown("Retry Wave Panel") && Shown("Main Menu Button") && Shown("Restart Button") && line.lostGameAudioSource.isPlaying);

        // Declined, the retry gives way to the final menu.
        Load();
        Assert.True(EngineLoop.RunUntil(() => Shown("Retry Wave Panel"), 60f));
        World.Press("Retry Wave Panel/Close Button");
        Assert.True(!Shown("Retry Wave Panel") && Shown("Lost Survival Menu") && GameManager.IsLost);
    }
}
