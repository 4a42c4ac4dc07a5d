/*
 * Drives the creative-mode level editor end to end: opening it from the menu; placing, moving and
 * refusing objects; playing the designed level; pausing and restarting; the tutorial; and saving
 * and loading levels from slots and server data. Open goes through MenuTests.OpenMenu with
 * optional stored prefs and keeps the editor's CustomLevelManager in the static custom field,
 * which every helper reads, so each test calls Open first. Spawn presses an editor button and
 * waits for the new object to settle. Place adds the Yes confirmation, and Press moves and clicks
 * the simulated pointer.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static World;

public class EditorTests
{
    /// <summary>
    /// Set by Open. It refers to the editor of the scene opened most recently and goes stale once
    /// that scene reloads.
    /// </summary>
    static CustomLevelManager custom;

    /// <summary>
    /// The menu's creative setup, with map 2 chosen and start money and money per wave typed in,
    /// opens the editor.
    /// </summary>
    internal static void Open(params (string key, int value)[] stored)
    {
        var menu = MenuTests.OpenMenu(stored);
        menu.CreativeSelectMapType(2);
        menu.startMoney.text = "40";
        // The money field is selected before 7 is typed into inputField. The design test later
        // reads that 7 back as custom.moneyPerWave.
        menu.ClickMoneyTextFieldSelect();
        menu.inputField.text = "7";
        menu.CreativeOpenScene();
        // 0.1 s lets the editor scene load before its manager is looked up.
        World.Run(0.1f);
        custom = Object.FindObjectOfType<CustomLevelManager>();
    }

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static GameObject Spawn(string name)
    {
        // The button click creates the object. 0.5 s gives it time to glide into place (the bunker
        // reaches Vector3.right), and the object is then read from currentSelectedGameobject.
        Find<CustomMenuButton>(name + " Button").MenuButtonClicked();
        World.Run(0.5f);
        return custom.currentSelectedGameobject;
    }

    internal static GameObject Place(string name)
    {
        var go = Spawn(name);
        // Yes confirms the spot, and 0.05 s lets the placement take effect before the caller
        // checks it.
        go.GetComponent<ObjectToPlace>().YesButtonClicked();
        World.Run(0.05f);
        return go;
    }

    static void Press(float screenX, bool down)
    {
        // Only x varies and y stays at 540 pixels. Each change of position or button state is
        // followed by 0.5 s of running.
        Input.mousePosition = new Vector3(screenX, 540f, 0f);
        Input.SetMouseButton(0, down);
        World.Run(0.5f);
    }

    static int Count<T>() where T : Object => Object.FindObjectsOfType<T>().Length;

    [Fact]
    public void DesignShowsTheStoredMapAndPlacesMovesAndRefusesObjects()
    {
        // Map length 1 and weather 2 are stored before opening, and the editor must show exactly
        // those choices for map 2.
        Open(("BattlefieldMapLength", 1), ("BattlefieldWeather", 2));
        Assert.True(custom.designCanvas.activeSelf && !custom.gameCanvas.activeSelf);
        Assert.Equal(new[] { "Map 2 Length 1" }, custom.mapTypes.SelectMany(m => m.mapLengths).Where(m => m.activeSelf).Select(m => m.name));
        Assert.Equal(new[] { "Snow Weather" }, custom.weatherTypes.Where(w => w.activeSelf).Select(w => w.name));
        // Funds start at the 40 typed in the menu, and money per wave is the 7 typed in Open.
        Assert.Equal(("Funds: 40", 7), (MoneyManager.Instance.fundsText.text, custom.moneyPerWave));

        // The bunker glides from the spawn point to the screen centre; Yes places it.
        var bunker = Spawn("Bunker");
        Assert.Equal(Vector3.right, bunker.transform.position);
        bunker.GetComponent<ObjectToPlace>().YesButtonClicked();
        World.Run(0.05f);
        // Placing stores the bunker's x, 1, under its name plus "X" and counts one bunker. The
        // bunker then becomes repositionable, and the confirm menu goes away.
        Assert.Equal((1f, 1), (PlayerPrefs.GetFloat(bunker.name + "X"), custom.bunkerCount));
        Assert.NotNull(bunker.GetComponent<ObjectToReposition>());
        Assert.Null(GameObject.Find("ConfirmPositionMenu"));

        // Too close to the bunker: red, and Yes places nothing; No removes it.
        var smith = Spawn("Smith");
        // The smith glides to the same spot with the camera unmoved, so it shows red. Yes then
        // leaves objectsPlaced holding only the bunker.
        Assert.Equal(Color.red, smith.GetComponent<SpriteRenderer>().color);
        smith.GetComponent<ObjectToPlace>().YesButtonClicked();
        Assert.Single(SaveLoadManager.objectsPlaced);
        smith.GetComponent<ObjectToPlace>().NoButtonClicked();
        World.Run(0.05f);
        Assert.True(smith == null && !custom.draggingObjectBt);

        // Dragged with the pointer, the bunker moves there; letting go saves its new place.
        Press(960f, true);
        Press(1400f, true);
        Press(1400f, false);
        Assert.InRange(bunker.transform.position.x, 5f, 5.1f);
        // The saved x must equal the new position exactly, and the drag ends with the repositioner
        // disabled.
        Assert.Equal(bunker.transform.position.x, PlayerPrefs.GetFloat(bunker.name + "X"));
        Assert.False(custom.draggingObjectBt || bunker.GetComponent<ObjectToReposition>().enabled);

        // Unit buttons leave their unit out; a radio group keeps one choice and the map follows it.
        Find<ButtonID>("Infantry Button").ButtonClicked();
        var weather = Find<ButtonID>("BattlefieldWeather Button");
        weather.RadioButtonClicked(0);
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("Infantry"), PlayerPrefs.GetInt("BattlefieldWeather")));
        Assert.Equal(new[] { "Selected 0", "Unselected 1", "Unselected 2" }, weather.radioButtons.Select(b => b.GetComponent<Image>().sprite.name));
        Assert.Equal(new[] { "Clear Weather" }, custom.weatherTypes.Where(w => w.activeSelf).Select(w => w.name));
        NoErrors();
    }

    [Fact]
    public void PlayChecksTheLevelThenStartsItWithItsSettings()
    {
        Open();
        // With nothing placed, Play sets all three check flags and stays on the design canvas
        // instead of starting.
        custom.PlayButtonClicked();
        Assert.True(custom.playButtonClickedObjectPlaceCheck && custom.playButtonClickedDifficultyCheck && custom.playButtonClickedOnlyBunkerCheck && custom.designCanvas.activeSelf);

        var bunker = Place("Bunker");
        // The camera moves to x -4 so the rifleman lands away from the bunker at x 1. A placed
        // rifleman is expected to be aiming.
        Camera.main.transform.position = new Vector3(-4f, 0f, -10f);
        var rifleman = Place("Rifleman");
        Assert.True(rifleman.GetComponent<Animator>().GetBool("isAiming"));
        // Choice 1 selects the second difficulty, and the light tank button leaves tanks out of
        // the waves.
        Find<ButtonID>("BattlefieldDifficulty Button").RadioButtonClicked(1);
        Find<ButtonID>("Light Tank Button").ButtonClicked();

        // Played, the placed objects no longer move: OnPlayButtonClicked was raised.
        custom.PlayButtonClicked();
        Assert.True(custom.levelStarted && custom.gameCanvas.activeSelf && !custom.designCanvas.activeSelf);
        Assert.False(bunker.GetComponent<DraggableObject>().enabled);
        World.Run(5f);
        // After 5 s of play the funds read 50, up from the start money of 40.
        Assert.Equal("Funds: 50", MoneyManager.Instance.fundsText.text);
        // On the second difficulty infantry comes every 15 s from 10 s, not 30; tanks, due at 150 s, were left out.
        World.Run(21f);
        // Includes inactive objects, so enemies that are already hidden still count.
        string[] Enemies() => Object.FindObjectsOfType<Health>(true).Where(h => h.CompareTag("Enemy")).Select(h => h.name).ToArray();
        Assert.Equal(new[] { "Rifleman(Clone)", "Rifleman(Clone)" }, Enemies());
        World.Run(125f);
        Assert.DoesNotContain("Tank(Clone)", Enemies());
        NoErrors();
    }

    [Fact]
    public void PauseSoundRestartAndMainMenuWorkAsInACampaignLevel()
    {
        Open();
        var bunker = Place("Bunker");
        custom.PauseButtonClicked();
        // Pause sets the time scale to 0, raises the static pause flag and shows the menu. Resume
        // undoes all three.
        Assert.True(Time.timeScale == 0f && CustomLevelManager.gameIsPaused && custom.pauseMenu.activeSelf);
        custom.ResumeButtonClicked();
        Assert.False(Time.timeScale == 0f || CustomLevelManager.gameIsPaused || custom.pauseMenu.activeSelf);
        custom.SoundButtonClicked();
        // Muting sets the listener volume to 0 and shows the muted sprite, and a second click
        // restores volume 1.
        Assert.Equal((0f, custom.soundButtonMuted), (AudioListener.volume, custom.SoundButton.sprite));
        custom.SoundButtonClicked();
        Assert.Equal(1f, AudioListener.volume);

        // Restart goes through the menu, which opens the editor again with the level as designed.
        custom.PauseButtonClicked();
        // Restart from the pause menu reloads scene 1 and stores 0 under ExitingCreativeMode. The
        // old bunker is destroyed and a new one stands at the designed x 1.
        custom.RestartButtonClicked();
        World.Run(0.1f);
        Assert.Equal((1, 0), (SceneManager.GetActiveScene().buildIndex, PlayerPrefs.GetInt("ExitingCreativeMode")));
        Assert.True(bunker == null && Object.FindObjectOfType<Bunker>().transform.position == Vector3.right);

        // The reloaded scene has a new manager, so it is looked up again instead of being read
        // from custom.
        Object.FindObjectOfType<CustomLevelManager>().MainMenuButtonClicked();
        World.Run(1f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        NoErrors();
    }

    [Fact]
    public void TutorialAdvancesWithThePlayerShowsTheWrongSideHintAndCloses()
    {
        Open();
        var tutorial = Object.FindObjectOfType<CustomLevelTutorialManager>();
        // Returns the index of the active popup, or -1 when none is active.
        int Shown() => System.Array.FindIndex(tutorial.popUps, p => p.activeSelf);
        // After 0.05 s the first popup and its place-object pointer are showing.
        World.Run(0.05f);
        Assert.True(Shown() == 0 && tutorial.ClickPlaceObjectButtonPointer.activeSelf);

        // With the camera at x 3 the bunker is placed on the wrong side. That shows the hint and
        // jumps to popup 2, and popup 3 follows 0.05 s later.
        Camera.main.transform.position = new Vector3(3f, 0f, -10f);
        Spawn("Bunker").GetComponent<ObjectToPlace>().YesButtonClicked();
        Assert.True(tutorial.wrongSideHint.activeSelf && Shown() == 2);
        World.Run(0.05f);
        Assert.Equal(3, Shown());
        // Placing the smith with the camera at x -3 hides the hint.
        Camera.main.transform.position = new Vector3(-3f, 0f, -10f);
        Place("Smith");
        Assert.False(tutorial.wrongSideHint.activeSelf);

        tutorial.CloseBtnClicked();
        Assert.False(tutorial.gameObject.activeSelf);
        // After the tutorial is closed, reloading scene 1 leaves one editor manager and no
        // tutorial manager.
        SceneManager.LoadScene(1);
        World.Run(0.05f);
        Assert.True(Count<CustomLevelManager>() == 1 && Count<CustomLevelTutorialManager>() == 0);
        NoErrors();
    }

    [Fact]
    public void SavedLevelsLoadBackFromSlotsAndFromTheServer()
    {
        // Character 3 and enemy 5 are stored so the load popup can later show flag 5.
        Open(("BattlefieldCharacter", 3), ("BattlefieldEnemy", 5));
        var save = Object.FindObjectOfType<SaveLoadManager>();
        var bunker = Place("Bunker");
        Camera.main.transform.position = new Vector3(-4f, 2f, -10f);
        Place("HQ Barrack");

        // "My Front" has 8 characters, so 22 left means a 30-character limit.
        EditorScene.SaveInSlot("My Front");
        var popup = save.SaveGamePopup.GetComponent<SaveGamePopupUI>();
        popup.SetCharactersLeftText();
        Assert.Equal("22 characters left", popup.levelNameCharactersLeftTxt.text);
        // The name is stored under loadLevelKey plus "name" and is also shown as the current
        // game's name.
        Assert.Equal(("My Front", "My Front"), (PlayerPrefs.GetString(SaveLoadManager.loadLevelKey + "name"), save.saveGameCurrentGameNameTxt.text));

        // The barrack has no health: its saved entry still loads. More objects than placeable types
        // all load back.
        foreach (var (x, y, name) in new[] { (-7f, -1f, "Smith"), (4f, -2f, "Bunker"), (4f, 2f, "Bunker") })
        {
            Camera.main.transform.position = new Vector3(x, y, -10f);
            Place(name);
        }
        // Saves five objects: the first bunker, the barrack, the smith and the two further
        // bunkers.
        save.SaveGame();
        // The bunker is moved after saving, so the load must put it back at its saved x 1.
        bunker.transform.position = new Vector3(5f, 5f, 0f);
        save.LoadGamePopup.SetActive(true);
        var slot = save.LoadGamePopup.GetComponentInChildren<LoadSlotUI>();
        Assert.Equal("My Front", slot.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
        // The slot's key opens the load popup, which shows the name, start money 40 and enemy flag
        // 5 from the save.
        save.LoadGamePopup.GetComponentInChildren<LoadLevelsMenuManager>().ShowLoadLevelPopup(slot.key);
        var load = Object.FindObjectOfType<LoadGamePopupUI>();
        Assert.Equal(("My Front", "40", "Flag 5"), (load.headlineTxt.text, load.startMoney.text, load.enemyCountryImg.sprite.name));
        load.LoadGameBtnClicked();
        World.Run(0.05f);
        var placed = SaveLoadManager.objectsPlaced.Select(o => (o.GetComponent<StructurePos>().id, o.transform.position.x, o.transform.position.y));
        // Objects load in save order with their ids: bunker 0 at (1,0), barrack 1 at (-4,2), smith
        // 2 at (-7,-1), then bunkers at (4,-2) and (4,2). The moved bunker object is replaced.
        Assert.Equal(new[] { (0, 1f, 0f), (1, -4f, 2f), (2, -7f, -1f), (0, 4f, -2f), (0, 4f, 2f) }, placed);
        Assert.True(bunker == null && Count<StructurePos>() == 5);

        // An empty save leaves the level as it is.
        PlayerPrefs.SetString("Empty", " ");
        save.LoadLevel("Empty");
        World.Run(0.05f);
        Assert.Equal(5, Count<StructurePos>());

        // Server data: the bunker healed for the 10 s it was away, the smithy is at its level.
        UserAccountManager.lastTimestamp = 1765000010000;
        // 1765000010000 - 1765000000000 = 10000 ms, or 10 s, which takes the bunker from 40 to 50.
        // The three id 1 entries at x 3, 5 and 7 are appended with string.Concat. With one bunker
        // and one smithy they make the 5 structures counted, replacing those loaded before.
        save.LoadLevelOnline("[{\"id\":0,\"x\":-2,\"y\":0,\"timestamps\":1765000000000,\"health\":40,\"autoHeal\":1},{\"id\":2,\"x\":-6,\"y\":0,\"timestamps\":1000,\"health\":3,\"autoHeal\": }" +
            string.Concat(new[] { 3, 5, 7 }.Select(x => ",{\"id\":1,\"x\":" + x + ",\"y\":0,\"timestamps\":1000}")) + "]");
        World.Run(0.05f);
        Assert.Equal(50f, Object.FindObjectOfType<Bunker>().GetComponent<Health>().CurrentHealth);
        Assert.Equal(3, Object.FindObjectOfType<UpgradableResource>().resourceLevel);
        Assert.Equal(5, Count<StructurePos>());

        // A week after the save the gate code is drawn again; a bunker saved with no time keeps its health.
        // The scene may have no gem coin walls.
        Object.DestroyImmediate(GameObject.Find("GemCoinWallParent"));
        // 604800000 ms = 7 × 24 × 3600 × 1000, one week added to the last server time.
        UserAccountManager.lastTimestamp += 604800000;
        save.LoadLevelOnline("[{\"id\":0,\"x\":-4,\"y\":0,\"timestamps\":0,\"health\":40},{\"id\":2,\"x\":-8,\"y\":0,\"timestamps\":1765000000000,\"health\":1}]");
        World.Run(0.05f);
        Assert.Equal(40f, Object.FindObjectsOfType<Bunker>().Single(b => X(b) == -4f).GetComponent<Health>().CurrentHealth);
        // The newly drawn gate code must lie between 100 and 998.
        Assert.InRange(UserAccountManager.gateCodeNumber, 100, 998);
        NoErrors();
    }
}
