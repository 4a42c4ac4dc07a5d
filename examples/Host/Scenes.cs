// The host's part of the scenes: the build list and the objects each scene holds, wired as the
// Inspector would wire them. The scenes themselves are not part of the scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // The campaign's levels stand at the build indices their wins store, the consent scene and the
        // ad samples after them.
        SceneManager.RegisterScene(0, "MainMenu", () => MainMenu());
        for (int level = 1; level <= Levels.MAX_LEVELS; level++)
        {
            SceneManager.RegisterScene(level, "Level " + level, () => LevelScene.Build());
        }
        SceneManager.RegisterScene(Levels.MAX_LEVELS + 1, "GDPR", () => Gdpr());
        SceneManager.RegisterScene(Levels.MAX_LEVELS + 2, "AdSamples", AdScene.Samples);
    }

    /// <summary>
    /// An inactive object with the given components: nothing of it wakes until it is set up and
    /// shown.
    /// </summary>
    public static GameObject Hidden(string name, params Type[] components)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        Array.ForEach(components, c => go.AddComponent(c));
        return go;
    }

    /// <summary>
    /// Adds T to a new object and sets it up before Awake runs, as a scene's saved values are.
    /// </summary>
    public static T Add<T>(string name, Action<T> setup)
        where T : Component
    {
        var component = Hidden(name).AddComponent<T>();
        setup(component);
        component.gameObject.SetActive(true);
        return component;
    }

    public static T Make<T>(string name, params (string field, object value)[] fields)
        where T : Component => Add<T>(name, c => Wire(c, fields));

    public static T Wire<T>(T target, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields)
        {
            Field(target.GetType(), field).SetValue(target, value);
        }
        return target;
    }

    static FieldInfo Field(Type type, string name)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        for (; type != null; type = type.BaseType)
        {
            var field = type.GetField(name, flags);
            if (field != null)
            {
                return field;
            }
        }
        throw new MissingFieldException(name);
    }

    public static GameObject Tagged(string name, string tag)
    {
        return new GameObject(name) { tag = tag };
    }

    static readonly Dictionary<string, Sprite> SpriteAssets = new Dictionary<string, Sprite>();

    /// <summary>
    /// The blank sprite asset of the name: one object across scene loads, as in Unity.
    /// </summary>
    public static Sprite Sprite(string name)
    {
        if (!SpriteAssets.TryGetValue(name, out var sprite))
        {
            SpriteAssets[name] = sprite = UnityEngine.Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), Vector2.zero);
        }
        return sprite;
    }

    public static AudioSource Audio(string name)
    {
        var source = new GameObject(name).AddComponent<AudioSource>();
        source.clip = AudioClip.Create(name, 2f);
        return source;
    }

    public static Button Button(GameObject go)
    {
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }

    /// <summary>
    /// A button that calls click when pressed.
    /// </summary>
    public static GameObject PressTo(string name, UnityEngine.Events.UnityAction click)
    {
        var button = Button(new GameObject(name));
        button.onClick.AddListener(click);
        return button.gameObject;
    }

    public static TextMeshProUGUI Text(string name) => new GameObject(name).AddComponent<TextMeshProUGUI>();

    static TMP_InputField Input(string name) => new GameObject(name).AddComponent<TMP_InputField>();

    /// <summary>
    /// Turns a set-up object into a prefab: an asset outside the scene that Instantiate copies.
    /// </summary>
    public static GameObject Prefab(GameObject go)
    {
        EngineLoop.MakePrefab(go);
        go.SetActive(true);
        return go;
    }

    static GameObject[] Prefabs(string name, int count) => Enumerable.Repeat(Prefab(new GameObject(name)), count).ToArray();

    public static readonly string[] Nations = { "German", "French", "Russian", "Ottoman", "AustriaHungary", "USA", "Italy", "RedArmy", "WhiteArmy" };

    /// <summary>
    /// Scene 0: the audio, the campaign choice, the settings buttons, the backdrop fight and the
    /// campaign progress.
    /// </summary>
    public static MenuScript MainMenu()
    {
        var audio = Make<AudioManager>("AudioManager", ("music", new[] { Audio("MenuMusic") }), ("tapSfx", new[] { Audio("Tap") }), ("sounds", new[] { Audio("Rifle") }));
        audio.music.Concat(audio.tapSfx).ToList().ForEach(source => source.transform.SetParent(audio.transform));
        var music = Tagged("BackgroundMusic", "BackgroundMusic");
        music.AddComponent<AudioSource>().clip = AudioClip.Create("Theme", 60f);
        music.AddComponent<DontDestroyOnLoad>();
        Tagged("UnityAnalytics", "UnityAnalytics");
        Tagged("UI", "UI").AddComponent<AudioSource>();

        var fields = Nations.SelectMany(n =>
        {
            string unlocked = n + (Array.IndexOf(Nations, n) < 5 ? "CampaignButtonButtonUnlocked" : "CampaignButtonUnlocked");
            return new[] { (unlocked, (object)new GameObject(unlocked)), (n + "CampaignButtonLocked", new GameObject(n + "CampaignButtonLocked")) };
        }).Concat(new (string, object)[]
        {
            ("RussianLatinText", Text("RussianLatin")),
            ("RussianCryllicText", Text("RussianCyrillic")),
            ("soundButtonImg", new GameObject("SoundButton").AddComponent<Image>()),
            ("musicButtonImg", new GameObject("MusicButton").AddComponent<Image>()),
            ("soundAndMusicButtonSprites", new[] { Sprite("Off"), Sprite("On") }),
            ("startMoney", Input("Start Money")),
            ("moneyPerWave", Input("Money Per Wave")),
        });
        var menu = Make<MenuScript>("MenuScript", fields.ToArray());

        Make<MainMenuBackgroundFightManager>("BackgroundFight",
            ("alliedRiflemen", Prefabs("AlliedRifleman", 7)), ("alliedAssault", Prefabs("AlliedAssault", 7)),
            ("alliedMachinegunner", Prefabs("AlliedMachinegunner", 7)), ("alliedSpecialman", Prefabs("AlliedSpecialman", 7)),
            ("alliedVehicles", Prefabs("AlliedVehicle", 7)),
            ("enemyRiflemen", Prefabs("EnemyRifleman", 5)), ("enemyAssault", Prefabs("EnemyAssault", 5)),
            ("enemyMachinegunner", Prefabs("EnemyMachinegunner", 5)), ("enemySpecialman", Prefabs("EnemySpecialman", 5)),
            ("enemyVehicles", Prefabs("EnemyVehicle", 5)),
            ("playerSpawnPos", new GameObject("PlayerSpawn") { transform = { position = new Vector3(-40, 0, 0) } }.transform),
            ("enemySpawnPos", new GameObject("EnemySpawn") { transform = { position = new Vector3(40, 0, 0) } }.transform),
            ("mapTypes", Enumerable.Range(0, 9).Select(i => new GameObject("Map" + i)).ToArray()));

        Make<SelectCampaignUI>("SelectCampaign", new[] { "british", "german", "french", "russian", "ottoman", "austriaHungary", "usa", "italian", "soviet", "whiteArmy" }
            .Select(n => ("_" + n + "LevelsCompletedText", (object)Text(n + "Progress"))).ToArray());
        Make<LevelUnlockedChecker>("LevelSelect", ("_textLevelsCompleted", Text("LevelsCompleted")), ("blackAndWhite", Sprite("Locked")),
            ("levelButtons", Enumerable.Range(1, Levels.MAX_LEVELS).Select(i => PressTo("Level" + i, () => menu.ButtonClicked(i)).GetComponent<Button>()).ToArray()));

        Add<LanguageText>("Title", t => Wire(t, ("englishLanguage", "War"), ("russianLanguage", "Voyna")).gameObject.AddComponent<TextMeshProUGUI>());
        SurvivalScene.CountryButtons();
        Make<LanguageButton>("LanguageButton", ("CryllicText", Text("LanguageCyrillic")), ("LatinText", Text("LanguageLatin")));
        Add<LanguageFlagButton>("LanguageFlag", f => Wire(f, ("Flags", new[] { Sprite("EnglishFlag"), Sprite("RussianFlag") })).gameObject.AddComponent<Image>());
        AccountScene.Build();
        OnlineScene.Build();
        return menu;
    }

    /// <summary>
    /// The consent scene: the analytics manager with its popup and the give/deny buttons.
    /// </summary>
    public static AnalyticsManager Gdpr()
    {
        var analytics = Make<AnalyticsManager>("AnalyticsManager", ("_consentPopupWindow", new GameObject("ConsentPopup")));
        Make<AnalyticsUI>("AnalyticsUI", ("_giveConsentButtonGO", new GameObject("GiveConsent")), ("_denyConsentButtonGO", new GameObject("DenyConsent")));
        return analytics;
    }
}
