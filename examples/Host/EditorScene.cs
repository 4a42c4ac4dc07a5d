// Builds a user level's editor (scene 1 when the menu stored UserCreatedLevels 1) as the scene holds it,
// through the game's classes only: design and game canvases, build menu, placeable objects, tutorial
// and the save and load popups.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

public static class EditorScene
{
    public static CustomLevelManager Build()
    {
        var design = new GameObject("Design Canvas", typeof(Canvas));
        var game = new GameObject("Game Canvas", typeof(Canvas));

        // The placeable objects by their saved id: the player's bunker, which heals itself, HQ
        // barrack, smithy, which is upgraded, and a rifleman.
        var prefabs = new[]
        {
            Placeable("Bunker", 0, typeof(Bunker), typeof(Health), typeof(AutoHealStats)), Placeable("HQ Barrack", 1, typeof(HQBarrack)),
            Placeable("Smith", 2, typeof(Smith), typeof(UpgradableResource)), Placeable("Rifleman", 3),
        };
        // Indexes follow the array above: 0 is the bunker and 2 the smith, so reordering it breaks
        // these lines.
        Wire(prefabs[0].GetComponent<Health>(), ("_maxHealth", 100f));
        prefabs[0].GetComponent<AutoHealStats>().statHealPerSec = 1;
        prefabs[0].GetComponent<Bunker>().levelSprites = new[] { Sprite("Bunker Level 0"), Sprite("Bunker Level 1") };
        prefabs[2].GetComponent<Smith>().levelSprites = new[] { Sprite("Smith Level 0"), Sprite("Smith Level 1") };
        var saveLoad = Add<SaveLoadManager>("SaveLoadManager", s =>
        {
            s.placeableObjects = prefabs;
            s.saveGameCurrentGameNameTxt = Text("Save Current Name");
            s.loadGameCurrentGameNameTxt = Text("Load Current Name");
            s.OverwriteCurrentSavedGamePopup = Hidden("Overwrite Saved Game Popup");
        });
        // Nothing here keeps a reference to these, so only their names identify them.
        foreach (var name in new[] { "ObjectsParent", "GemCoinWallParent", "LevelOrganizer", "_DontDestroyOnLoad" })
        {
            new GameObject(name);
        }
        Make<CustomLevelEnemyGameHandler>("CustomLevelEnemyGameHandler");

        var custom = Add<CustomLevelManager>("Custom Level Manager", c =>
        {
            c.tag = "CustomLevel";
            (c.designCanvas, c.gameCanvas, c.dragSpeed) = (design, game, 10f);
            // Nine map types of three lengths each, 27 objects in all; the three lengths and three
            // weathers match the three choices of the BattlefieldMapLength and BattlefieldWeather
            // buttons below.
            c.mapTypes = Enumerable.Range(0, 9).Select(i => new CustomLevelManager.MapType
            {
                mapTypeName = "Map" + i,
                mapLengths = Enumerable.Range(0, 3).Select(j => new GameObject($"Map {i} Length {j}")).ToArray(),
            }).ToArray();
            c.weatherTypes = new[] { "Clear", "Rain", "Snow" }.Select(w => new GameObject(w + " Weather")).ToArray();
            c.buildMenu = Child("Build Menu", design);
            c.pauseMenu = Child("Editor Pause Menu", game, false);
            c.SoundButton = Child("Editor Sound Button", game).AddComponent<Image>();
            (c.soundButtonNormal, c.soundButtonMuted) = (Sprite("Sound On"), Sprite("Sound Off"));
        });

        var tutorial = Hidden("Editor Tutorial", typeof(CustomLevelTutorialManager));
        Wire(tutorial.GetComponent<CustomLevelTutorialManager>(), ("popUpBackground", Child("Tutorial Background", tutorial)),
            ("popUps", Enumerable.Range(0, 4).Select(i => Child("Tutorial PopUp " + i, tutorial)).ToArray()),
            ("ClickPlaceObjectButtonPointer", Child("Place Button Pointer", tutorial)), ("DragAnimation", Child("Drag Animation", tutorial)),
            ("HoldDownAnimation", Child("Hold Down Animation", tutorial)), ("PlayButtonPointer", Child("Play Button Pointer", tutorial)),
            ("wrongSideHint", Child("Wrong Side Hint", tutorial, false)));
        // Activated last, after the wiring: a component on an inactive object gets Awake and
        // OnEnable only on first activation, so both see the fields filled.
        tutorial.SetActive(true);

        var spawnPos = new GameObject("Spawn Position") { transform = { position = new Vector3(-5f, 0f, 0f) } }.transform;
        foreach (var prefab in prefabs)
        {
            // foreach gives each lambda its own prefab, so every button spawns its own object at
            // the one shared spawn position.
            Add<CustomMenuButton>(prefab.name + " Button", b => (b.objectToSpawn, b.spawnPos) = (prefab, spawnPos)).transform.SetParent(custom.buildMenu.transform);
        }
        foreach (var unit in new[] { "Infantry", "Light Tank" })
        {
            // Zero choices with no default; a default with zero choices would index an empty
            // array.
            Options(design, unit, 0, false);
        }
        // No default, so no difficulty starts selected.
        Options(design, "BattlefieldDifficulty", 3, false);
        Options(design, "BattlefieldMapLength", 3, true);
        Options(design, "BattlefieldWeather", 3, true);

        // The save popup: the name field and the slot; saving fades out behind a loading screen.
        saveLoad.SaveGamePopup = Hidden("Save Game Popup");
        Wire(saveLoad.SaveGamePopup.AddComponent<SaveGamePopupUI>(), ("levelNameInputField", Child("Level Name", saveLoad.SaveGamePopup).AddComponent<TMP_InputField>()),
            ("levelNameInputFieldErrorTxt", Text("Level Name Error")), ("levelNameCharactersLeftTxt", Text("Characters Left")));
        saveLoad.SaveGamePopup.GetComponent<SaveGamePopupUI>().levelNameInputField.characterLimit = 30;
        var slot = Child("game_slot1", saveLoad.SaveGamePopup);
        slot.AddComponent<SaveLoadSlot>();
        Text("Slot Title").transform.SetParent(slot.transform);
        Text("Slot Name").transform.SetParent(slot.transform);
        Make<SaveLoadUI>("SaveLoadUI");
        Make<SceneChanger>("SceneChanger").gameObject.AddComponent<Animator>();
        Make<LoadingScreen>("----LoadingScreen----", ("loadingScreen", Hidden("Save Loading Panel")), ("loadingBar", Child("Save Loading Bar", game).AddComponent<Image>()),
            ("progressTxt", Child("Save Loading Progress", game).AddComponent<Text>())).enabled = false;

        // The load popup: a slot per saved level, and the chosen level's settings before it loads.
        saveLoad.LoadGamePopup = Hidden("Load Game Popup");
        var popup = Child("Load Level Popup", saveLoad.LoadGamePopup, false).AddComponent<LoadGamePopupUI>();
        Wire(popup, ("headlineTxt", Text("Load Headline")), ("playerCountryImg", Child("Load Player Flag", popup.gameObject).AddComponent<Image>()),
            ("enemyCountryImg", Child("Load Enemy Flag", popup.gameObject).AddComponent<Image>()), ("countryFlags", Enumerable.Range(0, 10).Select(i => Sprite("Flag " + i)).ToArray()));
        // The names are strings, so the compiler does not check them against LoadGamePopupUI's
        // members.
        foreach (var field in new[] { "startMoney", "mapType", "mapLength", "mapWeather", "difficulty" })
        {
            Wire(popup, (field, Text("Load " + field)));
        }
        Child("Load Levels Menu", saveLoad.LoadGamePopup).AddComponent<LoadLevelsMenuManager>().loadLevelPopup = popup.gameObject;
        var loadSlot = Child("Load Slot 1", saveLoad.LoadGamePopup).AddComponent<LoadSlotUI>();
        // A string plus a bool appends "False", so the key is "game_slot1False"; renaming the save
        // slot changes it.
        loadSlot.key = slot.name + false;
        Text("Load Slot Name").transform.SetParent(loadSlot.transform);
        return custom;
    }

    /// <summary>
    /// The save popup saves the level into its slot under the name typed in.
    /// </summary>
    public static void SaveInSlot(string levelName)
    {
        // FindObjectOfType finds only active objects; with no active SaveLoadManager it returns
        // null and the next line throws.
        var save = UnityEngine.Object.FindObjectOfType<SaveLoadManager>();
        // Activated first, because GetComponentInChildren below skips inactive objects and would
        // miss the slot.
        save.SaveGamePopup.SetActive(true);
        var popup = save.SaveGamePopup.GetComponent<SaveGamePopupUI>();
        popup.levelNameInputField.text = levelName;
        save.SaveGamePopup.GetComponentInChildren<SaveLoadSlot>().SlotClicked();
        popup.SaveGameBtnClicked();
    }

    static GameObject Child(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name);
        // This sets only its own flag; under an inactive parent the object still stays hidden.
        go.SetActive(active);
        go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// A unit's include button (no choices), or a radio group of buttons, stored under its name.
    /// </summary>
    static void Options(GameObject canvas, string name, int choices, bool withDefault)
    {
        var buttons = Enumerable.Range(0, choices).Select(i => Child($"{name} {i}", canvas)).ToArray();
        Array.ForEach(buttons, b => b.AddComponent<Image>());
        // With withDefault true and zero choices, buttons[0] throws.
        Add<ButtonID>(name + " Button", b =>
        {
            b.gameObject.AddComponent<Image>();
            (b.unitNameSaved, b.radioButtons, b.defaultSelectedButton) = (name, buttons, withDefault ? buttons[0] : null);
            // At least one sprite pair even with no radio buttons: three choices give three, zero
            // gives one.
            b.ButtonSpriteSelected = Enumerable.Range(0, Math.Max(choices, 1)).Select(i => Sprite("Selected " + i)).ToArray();
            b.ButtonSpriteUnselected = Enumerable.Range(0, Math.Max(choices, 1)).Select(i => Sprite("Unselected " + i)).ToArray();
            b.transform.SetParent(canvas.transform);
        });
    }

    /// <summary>
    /// A placeable object: its sprite, collider and saved id, with its Yes/No menu, placed through
    /// ObjectToPlace. With no components it is a rifleman, who stands where he is placed, aiming.
    /// </summary>
    static GameObject Placeable(string name, int id, params Type[] components)
    {
        var go = components.Length == 0 ? LevelScene.Soldier(name, "Player", null) : Hidden(name, new[] { typeof(SpriteRenderer), typeof(BoxCollider2D) }.Concat(components).ToArray());
        if (components.Length == 0)
        {
            go.GetComponent<Movement>().enabled = false;
        }
        go.GetComponent<SpriteRenderer>().sprite = Sprite(name);
        // The ids given above run 0 to 3 in array order, so each equals the prefab's index in
        // placeableObjects.
        go.AddComponent<StructurePos>().id = id;
        new GameObject("ConfirmPositionMenu").transform.SetParent(go.transform);
        go.AddComponent<ObjectToPlace>().objectToSpawn = go;
        return Prefab(go);
    }
}
