// Builds survival's objects (the level scene with CampaignSelection 5 or 6) and the menu's side
// choice, as the scenes hold them, through the game's classes only.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

public static class SurvivalScene
{
    /// <summary>
    /// The menu's side choice: one button per side, each with its own high score.
    /// </summary>
    public static void CountryButtons()
    {
        Make<SurvivalSelectCountryBtn>("Survival Central Powers", ("isCentralPower", true), ("countryID", 1), ("highscoreSaveName", "SurvivalHighscoreCentralPowers"), ("highscoreTxt", Text("Central Powers Highscore")));
        Make<SurvivalSelectCountryBtn>("Survival Allies", ("isCentralPower", false), ("countryID", 2), ("highscoreSaveName", "SurvivalHighscoreAllies"), ("highscoreTxt", Text("Allies Highscore")));
    }

    /// <summary>
    /// The wave manager, the weapons and their shop, a placeable defence, the survival handler and
    /// the loss line; the level's camera and event system serve the weapon's aim.
    /// </summary>
    public static void Build()
    {
        var waves = Make<WaveManager>("WaveManager", ("currentWave", 1));
        waves.tag = "WaveManager";
        // A user level played as survival pays its money per wave through its wave manager.
        var userLevel = Object.FindObjectOfType<CustomLevelManager>();
        if (userLevel != null)
        {
            userLevel.waveManager = waves;
        }

        // The weapon menu stays hidden until the player opens it; its entries wake with it.
        var weaponMenu = Hidden("Weapon Menu");
        var rifle = Weapon(weaponMenu, "Rifle", 0, 50, 5, 1f, 2f, true);
        var machineGun = Weapon(weaponMenu, "Machine Gun", 30, 25, 20, 8f, 4f, false);
        var scope = Hidden("Sniper Scope", typeof(Image));
        var weaponMenuButton = new GameObject("Weapon Menu Button", typeof(Image), typeof(Button));
        Make<WeaponManager>("WeaponManager", ("firingAudioSource", Audio("Gunfire")), ("reloadingAudioSource", Audio("Reload")),
            ("hitEffect", new GameObject("Hit Effect").AddComponent<ParticleSystem>()),
            ("reloadIndicatorTxt", Text("Reload Indicator")), ("currentAmmoTxt", Text("Ammo")), ("survivalPointsTxt", Text("Survival Points")),
            ("currentWeaponBtnReloadTxt", Text("Reload Button Text")), ("sniperScopeImg", scope.GetComponent<Image>()),
            ("currentWeaponImg", new GameObject("Current Weapon", typeof(Image)).GetComponent<Image>()),
            ("survivalWeapons", new[] { rifle, machineGun }), ("survivalWeaponSelected", rifle),
            ("buySound", AudioClip.Create("Buy", 1f)), ("equipSound", AudioClip.Create("Equip", 1f)), ("weaponMenuBtn", weaponMenuButton.GetComponent<Button>()));

        var sandbags = Prefab(LevelScene.Unit("Sandbags", "Player", 0, null));
        var defenceButton = Make<SurvivalPlacableObject>("Sandbags Button", ("priceTxt", Text("Sandbags Price")), ("price", 20), ("objectToSpawn", sandbags),
            ("buyItemConfirmationSound", Audio("Buy Item")), ("buyItemErrorSound", Audio("Buy Error")), ("cantAffordTxt", Hidden("Cant Afford")));

        Add<SurvivalEnemyGameHandler>("SurvivalEnemyGameHandler", h =>
        {
            h.transform.position = new Vector3(12f, 0f, 0f);
            h.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1f, 4f);
            var rifleman = LevelScene.Soldier("Rifleman", "Enemy", typeof(DeathFade));
            rifleman.GetComponent<Health>().survivalCrossEnemyLinesBonus = 5;
            h.enemySoldiers = new[] { Prefab(rifleman) };
            (h.startAmount, h.spawnWave, h.increase) = (new[] { 2 }, new[] { 1 }, new[] { 2 });
            (h.timeBetweenWaves, h.spawnRate) = (3f, 1f);
            (h.enemiesLeftTxt, h.waveTxt) = (Text("Enemies Left"), Text("Wave"));
            // On a user level the waves wait for Play.
            h.enabled = userLevel == null;
        });

        Add<EnemyCollisionWinSurvival>("Survival Line", l =>
        {
            l.transform.position = new Vector3(-10f, 0f, 0f);
            var box = l.gameObject.AddComponent<BoxCollider2D>();
            (box.isTrigger, box.size) = (true, new Vector2(1f, 10f));
            (l.lostGameAudioSource, l.survivalRevivalAudioSource) = (Audio("Lost"), Audio("Revival"));
            l.LostSurvivalGameMenu = Hidden("Lost Survival Menu");
            (l.mainMenuButton, l.restartButton, l.retryWavePanel, l.newHighscoreTxt) = (Hidden("Main Menu Button"), Hidden("Restart Button"), Hidden("Retry Wave Panel"), Hidden("New Highscore"));
            l.youSurvivedTxt = Text("You Survived");
            // The retry plays a rewarded ad; the run resumes once it has been watched. Closing the
            // panel declines it.
            PressTo("Retry Button", () => AdManagerNew.Instance.ShowRewardedAds(AdManagerNew.Instance.PlacementSurvival)).transform.SetParent(l.retryWavePanel.transform);
            PressTo("Close Button", l.CloseRetryWavePanel).transform.SetParent(l.retryWavePanel.transform);
            l.UI_elementsToDeactivate = new[] { weaponMenuButton, defenceButton.gameObject };
        });
    }

    /// <summary>
    /// The screen point where the player touches to aim at a point of the world.
    /// </summary>
    public static Vector3 ScreenPoint(Vector3 world)
    {
        var camera = Camera.main;
        Vector3 c = camera.transform.position;
        float h = camera.orthographicSize;
        return new Vector3(((world.x - c.x) / (h * camera.aspect) + 1f) * UnityEngine.Screen.width / 2f, ((world.y - c.y) / h + 1f) * UnityEngine.Screen.height / 2f, 0f);
    }

    /// <summary>
    /// A shop entry, inside the weapon menu: its picture, its buy-or-equip button with a text and
    /// the currency icon beside the price.
    /// </summary>
    static SurvivalWeaponInfo Weapon(GameObject menu, string name, int price, int damage, int ammo, float fireRate, float reloadSeconds, bool oneShot)
    {
        var entry = new GameObject(name, typeof(AudioSource));
        entry.transform.SetParent(menu.transform);
        var button = new GameObject(name + " Buy Button", typeof(Image), typeof(Button));
        button.transform.SetParent(entry.transform);
        Text(name + " Buy Text").transform.SetParent(button.transform);
        return Wire(entry.AddComponent<SurvivalWeaponInfo>(), ("weaponSaveName", "Survival" + name.Replace(" ", "") + "Owned"), ("price", price),
            ("damage", damage), ("ammoCapacity", ammo), ("ammoLeft", ammo), ("fireRate", fireRate), ("isOneShotWeapon", oneShot),
            ("weaponSprite", Sprite(name)), ("weaponImgUI", new GameObject(name + " Image", typeof(Image)).GetComponent<Image>()),
            ("buyEquipBtn", button.GetComponent<Button>()), ("currencyImg", new GameObject(name + " Currency")),
            ("fireSound", AudioClip.Create(name + " Shot", 0.5f)), ("reloadSound", AudioClip.Create(name + " Reload", reloadSeconds)));
    }
}
