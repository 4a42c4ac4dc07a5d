// The start: plays the host's part for the scripts, presses the buttons a player would press and
// prints what the scripts did.
using System;
using System.IO;
using System.Linq;
using TMPro;
using Unity.Services.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "war-game-host");
PlayerPrefs.DeleteAll();
Scenes.Register();
// The level server's address is the start's first argument (see README), the account's email and
// password the next two.
Utilities.TorsaNiaDatabaseLink = args.Length > 0 ? args[0] : null;
SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine($"scene loaded: {scene.buildIndex} {scene.name}");

string Shown(string name) => GameObject.Find(name) != null ? "shown" : "hidden";

// First run: the menu sends the player to the consent scene.
SceneManager.LoadScene(0);
EngineLoop.RunFor(0.1f);
Console.WriteLine($"consent popup {Shown("ConsentPopup")}");
AnalyticsManager.Instance.GiveConsent();
AnalyticsManager.Instance.CampaignLevelLoadedEvent();
Console.WriteLine($"consent given: {AnalyticsManager.Instance.IsConsentGiven()}, popup {Shown("ConsentPopup")}, events: {string.Join(", ", AnalyticsService.Instance.RecordedEvents)}");

// A release build: the menu stays.
PlayerPrefs.SetInt("DoingBuild", 1);
PlayerPrefs.SetInt("NationsUnlocked", 2048);
PlayerPrefs.SetInt(GameManager.TOTAL_LEVELS_COMPLETED_STR_KEY, 7);
SceneManager.LoadScene(0);
EngineLoop.RunFor(0.1f);
var menu = UnityEngine.Object.FindObjectOfType<MenuScript>();
Console.WriteLine("campaigns unlocked: " + string.Join(" ", Scenes.Nations.Where(n => GameObject.Find(n + "CampaignButtonLocked") == null)));
Console.WriteLine($"backdrop: map {PlayerPrefs.GetInt("BattlefieldMap")} ({PlayerPrefs.GetString("BattlefieldMapKey")}), active: {string.Join(" ", Enumerable.Range(0, 9).Where(i => GameObject.Find("Map" + i) != null))}");
Console.WriteLine($"units in the backdrop fight: {GameObject.FindObjectsOfType<Transform>().Count(t => t.name.Contains("(Clone)"))}");
Console.WriteLine($"menu music playing: {AudioManager.instance.music[0].isPlaying}");
Console.WriteLine("progress: " + string.Join(", ", new[] { "british", "german", "french" }.Select(n => n + " " + GameObject.Find(n + "Progress").GetComponent<TextMeshProUGUI>().text)));
Console.WriteLine("playable levels: " + string.Join(" ", Enumerable.Range(1, 5).Where(i => GameObject.Find("Level" + i).GetComponent<Button>().interactable)));

menu.SoundButtonClicked();
menu.MusicButtonClicked();
Console.WriteLine($"sound {PlayerPrefs.GetInt("Sound")} ({menu.soundButtonImg.sprite.name}), music {PlayerPrefs.GetInt("Music")} ({menu.musicButtonImg.sprite.name})");
menu.LanguageSelectionClick(0);
Console.WriteLine($"language {PlayerPrefs.GetInt("Language")}: Cyrillic text {Shown("RussianCyrillic")}");

menu.LevelButtonClicked(3);
EngineLoop.RunFor(0.1f);
Console.WriteLine($"country {PlayerPrefs.GetInt("BattlefieldCharacter")}, music object kept: {GameObject.FindGameObjectWithTag("BackgroundMusic") != null}");

// The campaign level: funds come in, the player buys each unit type in turn, cheapest first, when they can and the
// enemy waves arrive; the level plays on until it is won or lost.
var money = UnityEngine.Object.FindObjectOfType<MoneyManager>();
// Cinematic mode hides the level's interface and shows it again.
string Interface() => string.Join(", ", GameObject.Find("Canvas").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
string before = Interface();
Press(GameObject.Find("Cinematic Mode Button"));
string during = Interface();
Console.WriteLine($"cinematic mode on: shown {during}; hidden {string.Join(", ", before.Split(", ").Except(during.Split(", ")))}");
Press(GameObject.Find("Cinematic Mode Button"));
Console.WriteLine($"cinematic mode off: shown again {Interface()}");
var buttons = UnityEngine.Object.FindObjectsOfType<UnitID>().Where(b => b.includeUnit).OrderBy(b => b.unitPrice).ToArray();
var bought = new System.Collections.Generic.List<string>();
// The trench: the player locks it, reads what holds it and, from 45 s on, sends them over the top every 30 seconds.
var trench = UnityEngine.Object.FindObjectOfType<Trench>();
void Press(GameObject button) => button.GetComponent<Button>().OnPointerClick(null);
Press(trench.lockUnlockButton);
string Holding() => string.Join(", ", trench.attackMenuSoldierButtons.Select(b => b.name.Replace(" Attack Button", " ") + b.GetComponentInChildren<TextMeshProUGUI>(true).text).Where(t => !t.EndsWith(" 0")).DefaultIfEmpty("nobody"));
for (int second = 1; second <= 300 && !GameManager.IsWon && !GameManager.IsLost; second++)
{
    EngineLoop.RunFor(1f);
    LevelScene.PlayClips();
    var button = buttons[bought.Count % buttons.Length];
    if (money.funds >= button.unitPrice)
    {
        button.AssignID();
        bought.Add(button.name.Replace(" Button", ""));
    }
    if (second % 30 == 15 && second > 30)
    {
        Console.WriteLine($"{second} s: trench holds {Holding()}, out {trench.soldiersInBattlefield.Count(s => s != null)}, attack");
        Press(trench.attackButton);
    }
    if (second % 4 == 0 && second <= 12)
    {
        Console.WriteLine($"{money.fundsText.text}, enemies spawned: {UnityEngine.Object.FindObjectsOfType<Health>().Count(h => h.CompareTag("Enemy") && h.name.EndsWith("(Clone)"))}");
    }
}
Console.WriteLine("bought: " + string.Join(", ", bought));
Console.WriteLine($"ammo display: {UI.AmmoText.text}, bunkers standing: {UnityEngine.Object.FindObjectsOfType<BunkerShooting>().Length}, tanks: {UnityEngine.Object.FindObjectsOfType<TankDamage>().Length}, craters: {UnityEngine.Object.FindObjectsOfType<TrashCollector>().Length}");
Console.WriteLine($"enemies killed: {BattleStatistics.UnitsKilled.Sum()}, soldiers lost: {BattleStatistics.UnitsLost.Sum()}, outcome: {(GameManager.IsWon ? "won" : GameManager.IsLost ? "lost" : "none")} after {Time.time:0} s");
// The statistics window shows the totals and closes.
Press(GameObject.Find("Statistics Button"));
string[] Lines(string text) => GameObject.Find("Statistics Panel/" + text + "TextUI").GetComponent<TextMeshProUGUI>().text.Split('\n');
var (units, killed, lost) = (Lines("units"), Lines("unitsKilled"), Lines("unitsLost"));
Console.WriteLine($"statistics window: money spent {Lines("moneySpent")[0]}, time played {Lines("timePlayed")[0]}, " + string.Join(", ", units.SkipLast(1).Select((unit, i) => $"{unit} {killed[i]} killed {lost[i]} lost")));
Press(GameObject.Find("Statistics Panel/Close Button"));
Console.WriteLine($"statistics window {Shown("Statistics Panel")}");
if (GameManager.IsWon)
{
    UnityEngine.Object.FindObjectOfType<GameManager>().NextLevelButtonClicked();
    EngineLoop.RunFor(1f);
    Console.WriteLine($"next level opened: {SceneManager.GetActiveScene().name}");
}

// Level 3 from the level select: riflemen hold the trench, and the enemy's artillery shells it.
SceneManager.LoadScene(0);
EngineLoop.RunFor(0.1f);
Press(GameObject.Find("Level3"));
EngineLoop.RunFor(0.1f);
// The rewarded ad pays, and its reward popup pays again.
GameObject.Find("Ad Button").GetComponent<Button>().OnPointerClick(null);
Console.WriteLine($"after the rewarded ad: {MoneyManager.Instance.fundsText.text}, reward popup {Shown("Rewarded Ad Finished Popup")}");
Press(GameObject.Find("Rewarded Ad Finished Popup/Accept Button"));
Console.WriteLine($"reward accepted: {MoneyManager.Instance.fundsText.text}, ad button {Shown("Ad Button")}");
var rifleman = UnityEngine.Object.FindObjectsOfType<UnitID>().First(b => b.name == "Rifleman Button");
int strikes = 0;
for (int second = 0; second < 40; second++, EngineLoop.RunFor(1f))
{
    rifleman.AssignID();
    strikes += UnityEngine.Object.FindObjectsOfType<Explosion>().Count(e => e.name == "Artillery Strike(Clone)");
}
Console.WriteLine($"level 3: artillery strikes on the trench in 40 s: {strikes}");

// The creative setup: the editor opens on the chosen map with the start money typed in; a bunker is
// placed at the screen centre, a difficulty chosen and the level played.
SceneManager.LoadScene(0);
EngineLoop.RunFor(0.1f);
menu = UnityEngine.Object.FindObjectOfType<MenuScript>();
menu.CreativeSelectMapType(3);
menu.startMoney.text = "60";
menu.CreativeOpenScene();
EngineLoop.RunFor(0.1f);
var editor = UnityEngine.Object.FindObjectOfType<CustomLevelManager>();
Console.WriteLine($"editor: design {Shown("Design Canvas")}, map {string.Join(" ", editor.mapTypes.SelectMany(m => m.mapLengths).Where(m => m.activeSelf).Select(m => m.name))}, {MoneyManager.Instance.fundsText.text}");
GameObject.Find("Bunker Button").GetComponent<CustomMenuButton>().MenuButtonClicked();
EngineLoop.RunFor(0.5f);
editor.currentSelectedGameobject.GetComponent<ObjectToPlace>().YesButtonClicked();
GameObject.Find("BattlefieldDifficulty Button").GetComponent<ButtonID>().RadioButtonClicked(0);
// The level is saved to the save popup's slot and loaded back from the load popup's.
EditorScene.SaveInSlot("Hill 304");
var saveLoad = UnityEngine.Object.FindObjectOfType<SaveLoadManager>();
saveLoad.LoadGamePopup.SetActive(true);
saveLoad.LoadGamePopup.GetComponentInChildren<LoadLevelsMenuManager>().ShowLoadLevelPopup(saveLoad.LoadGamePopup.GetComponentInChildren<LoadSlotUI>().key);
UnityEngine.Object.FindObjectOfType<LoadGamePopupUI>().LoadGameBtnClicked();
EngineLoop.RunFor(0.1f);
Console.WriteLine($"saved as {PlayerPrefs.GetString(SaveLoadManager.loadLevelKey + "name")} and loaded back: {SaveLoadManager.objectsPlaced.Count} objects");
editor.PlayButtonClicked();
EngineLoop.RunFor(12f);
Console.WriteLine($"placed: {string.Join(", ", SaveLoadManager.objectsPlaced.Select(o => $"{o.name} at {o.transform.position}"))}; played: {editor.levelStarted}, {MoneyManager.Instance.fundsText.text}, enemies spawned: {UnityEngine.Object.FindObjectsOfType<Health>().Count(h => h.CompareTag("Enemy"))}");

SceneManager.LoadScene(0);
EngineLoop.RunFor(0.1f);
// Signed in through the account button and the sign-in window, my account shows the account.
if (args.Length == 3)
{
    var account = UnityEngine.Object.FindObjectOfType<UserAccountManager>();
    account.UserBtnClicked();
    Console.WriteLine(AccountScene.Await(() => account.signInOrCreateAccountWindow.activeSelf) ? "sign-in window shown" : "no internet window " + Shown("NoInternetWindow"));
    var signIn = account.signInOrCreateAccountWindow.GetComponent<SignInUI>();
    (signIn.emailInputField.text, signIn.passwordInputField.text) = (args[1], args[2]);
    signIn.SignInBtnClicked();
    var myAccount = account.myAccountWindow.GetComponent<MyAccountUI>();
    // After a failed sign-in the account steps end with its error.
    bool signedIn = AccountScene.Await(() => account.myAccountWindow.activeSelf);
    Console.WriteLine(signedIn
        ? $"my account: {myAccount.usernameTxt.text}, {myAccount.emailTxt.text}, created {myAccount.userCreateDateTxt.text}, picture {myAccount.userProfilePictureImg.sprite.name}"
        : "sign-in error: " + signIn.errorMsgTxt.text);
    if (signedIn)
    {
        myAccount.SyncDataBtnClicked();
        Console.WriteLine($"cloud sync: synced label {(AccountScene.Await(() => myAccount.syncedStatusTxt.gameObject.activeSelf) ? "shown" : "hidden")}");

        // The level loaded back from its slot, with the editor's settings, goes up through the upload
        // steps; the online levels list it.
        var upload = UnityEngine.Object.FindObjectOfType<UploadLevelUI>(true);
        upload.gameObject.SetActive(true);
        upload.levelNameInputField.text = "Hill 304";
        upload.EnterLevelNamePopupNextBtnClicked();
        upload.EnterLevelDescriptionNextBtnClicked();
        upload.UploadLevelBtnClicked();
        Console.WriteLine($"upload: success popup {(AccountScene.Await(() => upload.uploadLevelSuccessPopup.activeSelf) ? "shown" : "hidden")}");
        var online = UnityEngine.Object.FindObjectOfType<OnlineLevelsManagerUI>();
        online.OpenOnlineLevels();
        var panel = online.onlineLevelsMain.GetComponent<OnlineLevelsPanelUI>();
        AccountScene.Await(() => panel.loadedLevels.Count > 0);
        Console.WriteLine($"online levels ({panel.loadedLevelsTxt.text}): " + string.Join(", ", panel.loadedLevels.Select(l => l.GetComponent<OnlineLevelListingUI>()).Select(l => $"{l.LevelName} by {l.LevelCreatorUsername}, {SimpleJSON.JSONNode.Parse(l.LoadedLevelData).Count} objects")));
    }
}

// Survival: the Allies' button starts it; the player shoots the enemy nearest the line, buys the
// machine gun once the kills pay for it, and takes the one retry when an enemy crosses.
SceneManager.LoadScene(0);
EngineLoop.RunFor(0.1f);
Console.WriteLine($"menu loaded again: the account button shows {UserAccountManager.instance.accountBtnImg.sprite.name}");
GameObject.Find("Survival Allies").GetComponent<SurvivalSelectCountryBtn>().SelectCountryBtnClicked();
var weapons = UnityEngine.Object.FindObjectOfType<WeaponManager>();
EngineLoop.RunFor(0.1f);
var timed = UnityEngine.Object.FindObjectOfType<TimeTrackedAd>();
timed.rewardBtn.OnPointerClick(null);
EngineLoop.RunFor(0.1f);
Console.WriteLine($"timed reward: {weapons.SurvivalPoints} survival points, next in {timed.countdownTxt.text}");
var weaponMenu = weapons.survivalWeapons[0].transform.parent.gameObject;
string Said(string name) => GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;
for (float end = Time.time + 600f; !GameObject.Find("Lost Survival Menu") && Time.time < end; EngineLoop.RunFor(0.25f))
{
    var target = UnityEngine.Object.FindObjectsOfType<Health>().Where(h => h.CompareTag("Enemy") && !h.IsDead).OrderBy(h => h.transform.position.x).FirstOrDefault();
    Input.mousePosition = SurvivalScene.ScreenPoint(target != null ? target.transform.position : Vector3.zero);
    Input.SetMouseButton(0, target != null && !Input.GetMouseButton(0));
    if (weapons.SurvivalPoints >= 30 && weapons.survivalWeaponSelected == weapons.survivalWeapons[0])
    {
        weapons.WeaponMenuHideShow(weaponMenu);
        weapons.survivalWeapons[1].BuyEquipWeapon();
        weapons.WeaponMenuHideShow(weaponMenu);
        Console.WriteLine($"wave {Said("Wave")}: machine gun bought");
    }
    if (GameObject.Find("Retry Wave Panel"))
    {
        Console.WriteLine($"wave {Said("Wave")}: an enemy crossed, {Said("You Survived")}; the retry's ad is watched");
        Press(GameObject.Find("Retry Wave Panel/Retry Button"));
    }
}
Console.WriteLine($"survival over: {Said("You Survived")}, high score {PlayerPrefs.GetInt("SurvivalHighscoreAllies")}");

// The ad samples: the test ad manager starts the SDK and shows a rewarded ad; the app-open sample
// raises its test message and closes. What they log is printed.
SceneManager.LoadScene("AdSamples");
EngineLoop.RunFor(0.1f);
UnityEngine.Object.FindObjectOfType<TestAdManager>().ShowRewardedAds();
var appOpen = UnityEngine.Object.FindObjectOfType<AppOpenSampleAds>();
appOpen.Onclick();
appOpen.CloseAppOpenAds();
Console.WriteLine($"app-open sample {Shown("AppOpenSampleAds")}");
Application.Quit();
