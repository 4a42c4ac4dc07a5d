using System;
using TMPro;
using UnityEngine;

public class BattleStatistics : MonoBehaviour
{
    /// <summary>
    /// Row index matches the index into UnitsKilled and UnitsLost; column 0 is English and column 1
    /// is Swedish.
    /// </summary>
    private string[,] unitNamesTranslated = new string[,]
    {
        // English, Swedish          // Index
        { "Drop Ship", "Lufttransport" }, // 0
        { "Scout", "Scout" },             // 1
        { "Infantry", "Infanteri" },      // 2
        { "RPG Infantry", "RPG Infanteri" }, // 3
        { "Snipers", "Krypskyttar" },     // 4
        { "Bomb Infantry", "Bombinfanteri" }, // 5
        { "Flame Infantry", "Flameinfanteri" }, // 6
        { "Light Tank", "Lätt tank" },    // 7
        { "Guided Missile Vehicle", "Missilfordon" }, // 8
        { "Techno Bike", "Techno Bike" }, // 9
        { "Football", "Boll" },           // 10
        { "Landmines", "Landminor" },     // 11
        { "Heavy Tank", "Tung tank" },    // 12
        { "MLRS", "MLRS" },               // 13
        { "Medic", "Sjukvårdare" },       // 14
        { "Tree", "Träd" },               // 15
        { "Boot", "Sko" },                // 16
        { "Drone", "Drönare" },           // 17
        { "Steam Locomotive", "Ångdragare" }, // 18
        { "Ammo-truck", "Ammo-lastbil" }, // 19
        { "Rocket", "Raket" },            // 20
        { "Blimp", "Blimp" },             // 21
        { "Fist", "Runda Knuten & Bamsen" }, // 22
        { "Tissue Paper", "Omslagspapper" }, // 23
        { "Eraser", "Suddgummi" },        // 24
        { "Sleeping Bag", "Sovsäck" }     // 25
    };

    /// <summary>
    /// Static, so spending persists across scenes and is shared by every instance until reset.
    /// </summary>
    private static int _moneySpent;


    // Time Spent
    DateTime _dateStartTime; // Time when game started.


    // How many units of each type the player has killed and lost
    private static int[] _unitsKilled = new int[26];
    private static int[] _unitsLost = new int[26];


    public TextMeshProUGUI moneySpentTextUI; // UI text object that shows the amount of money spent

    public TextMeshProUGUI timePlayedTextUI; // UI text object that shows current time played


    // UI text object that shows the total amount of units spawned
    // and the amount of units currently spawned.
    public TextMeshProUGUI unitsTextUI;


    public TextMeshProUGUI unitsKilledTextUI; // UI text object that shows the amount of enemies killed
    public TextMeshProUGUI unitsLostTextUI; // UI text object that shows the amount of units lost

    public GameObject _userInterfacePanel;


    /// <summary>
    /// The ad reward subtracts from this value, so it can go below zero.
    /// </summary>
    public static int MoneySpent { get { return _moneySpent; } set { _moneySpent = value; } }

    /// <summary>
    /// The setter replaces the whole array, so a shorter array would break indexing by unit row.
    /// </summary>
    public static int[] UnitsKilled { get { return _unitsKilled; } set { _unitsKilled = value; } }

    public static int[] UnitsLost { get { return _unitsLost; } set { _unitsLost = value; } }

    private void Start()
    {
        // Each battle counts from zero.
        _moneySpent = 0;
        _unitsKilled = new int[26];
        _unitsLost = new int[26];
        _dateStartTime = DateTime.Now;
    }

    /// <summary>
    /// Counts a unit's death in this battle and in GameStatistics' saved totals: an enemy's as a
    /// kill, any other unit's as a loss. unitType is the unit's row (Health.attackMenuSoldierValue);
    /// GameStatistics counts rows 4 and up as vehicles.
    /// </summary>
    public static void CountDeath(bool killed, int unitType)
    {
        (killed ? _unitsKilled : _unitsLost)[unitType]++;
        GameStatistics.SaveUnitInfo((killed ? GameStatistics.KilledSaveKeys : GameStatistics.LostSaveKeys)[Math.Min(unitType, 4)]);
    }

    public void DisplayStatistics()
    {
        ShowStatistics(unitNamesTranslated, _unitsKilled, _unitsLost, _moneySpent, DateTime.Now - _dateStartTime,
            unitsTextUI, unitsKilledTextUI, unitsLostTextUI, moneySpentTextUI, timePlayedTextUI);
    }

    /// <summary>
    /// One line per unit type with a kill or a loss: its name in the chosen language (PlayerPrefs
    /// "Language", 0 English, 1 Swedish), its kills and its losses; then the money and time.
    /// GameStatistics shows its totals through this too.
    /// </summary>
    public static void ShowStatistics(string[,] names, int[] killed, int[] lost, int moneySpent, TimeSpan timePlayed,
        TextMeshProUGUI unitsText, TextMeshProUGUI killedText, TextMeshProUGUI lostText, TextMeshProUGUI moneyText, TextMeshProUGUI timeText)
    {
        int language = PlayerPrefs.GetInt("Language");
        unitsText.text = killedText.text = lostText.text = "";
        for (int i = 0; i < killed.Length; i++)
        {
            if (killed[i] + lost[i] > 0)
            {
                unitsText.text += names[i, language] + "\n";
                killedText.text += killed[i] + "\n";
                lostText.text += lost[i] + "\n";
            }
        }
        moneyText.text = moneySpent.ToString();
        timeText.text = timePlayed.ToString(@"hh\:mm\:ss");
    }


}
