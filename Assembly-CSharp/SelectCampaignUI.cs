/*
 * Fills ten campaign progress labels from a single saved counter of total levels completed when
 * the scene starts. Start splits that counter into consecutive bands of Levels.MAX_LEVELS, one
 * band per campaign in a fixed order. SetLevelsCompleted turns the counter into an "n / 5" string
 * for one band. The last band passes -1 as its upper bound, so it has no cap.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class SelectCampaignUI : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI _britishLevelsCompletedText;
    [SerializeField] private TextMeshProUGUI _germanLevelsCompletedText;
    [SerializeField] private TextMeshProUGUI _frenchLevelsCompletedText;
    [SerializeField] private TextMeshProUGUI _russianLevelsCompletedText;
    [SerializeField] private TextMeshProUGUI _ottomanLevelsCompletedText;
    [SerializeField] private TextMeshProUGUI _austriaHungaryLevelsCompletedText;
    [SerializeField] private TextMeshProUGUI _usaLevelsCompletedText;
    [SerializeField] private TextMeshProUGUI _italianLevelsCompletedText;
    [SerializeField] private TextMeshProUGUI _sovietLevelsCompletedText;
    [SerializeField] private TextMeshProUGUI _whiteArmyLevelsCompletedText;

    void Start()
    {
        // The offset and max of each call advance by one Levels.MAX_LEVELS, so each campaign reads
        // its own slice of the shared counter. If MAX_LEVELS were 5 and the saved count 7, the
        // British band (0 to 5) would be full and the German band (5 to 10) would show 2.
        SetLevelsCompleted(GameManager.TOTAL_LEVELS_COMPLETED_STR_KEY, 0, Levels.MAX_LEVELS, _britishLevelsCompletedText);
        SetLevelsCompleted(GameManager.TOTAL_LEVELS_COMPLETED_STR_KEY, Levels.MAX_LEVELS, Levels.MAX_LEVELS * 2, _germanLevelsCompletedText);
        SetLevelsCompleted(GameManager.TOTAL_LEVELS_COMPLETED_STR_KEY, Levels.MAX_LEVELS * 2, Levels.MAX_LEVELS * 3, _frenchLevelsCompletedText);
        SetLevelsCompleted(GameManager.TOTAL_LEVELS_COMPLETED_STR_KEY, Levels.MAX_LEVELS * 3, Levels.MAX_LEVELS * 4, _russianLevelsCompletedText);
        SetLevelsCompleted(GameManager.TOTAL_LEVELS_COMPLETED_STR_KEY, Levels.MAX_LEVELS * 4, Levels.MAX_LEVELS * 5, _ottomanLevelsCompletedText);
        SetLevelsCompleted(GameManager.TOTAL_LEVELS_COMPLETED_STR_KEY, Levels.MAX_LEVELS * 5, Levels.MAX_LEVELS * 6, _austriaHungaryLevelsCompletedText);
        SetLevelsCompleted(GameManager.TOTAL_LEVELS_COMPLETED_STR_KEY, Levels.MAX_LEVELS * 6, Levels.MAX_LEVELS * 7, _usaLevelsCompletedText);
        SetLevelsCompleted(GameManager.TOTAL_LEVELS_COMPLETED_STR_KEY, Levels.MAX_LEVELS * 7, Levels.MAX_LEVELS * 8, _italianLevelsCompletedText);
        SetLevelsCompleted(GameManager.TOTAL_LEVELS_COMPLETED_STR_KEY, Levels.MAX_LEVELS * 8, Levels.MAX_LEVELS * 9, _sovietLevelsCompletedText);
        SetLevelsCompleted(GameManager.TOTAL_LEVELS_COMPLETED_STR_KEY, Levels.MAX_LEVELS * 9, -1, _whiteArmyLevelsCompletedText);
    }

    private void SetLevelsCompleted(string key, int offset, int max, TextMeshProUGUI text)
    {
        // A missing key reads as 0. Every label then falls into the "0 / 5" branch, because 0 <=
        // offset holds for every band, including the first with offset 0.
        int levelsCompleted = PlayerPrefs.GetInt(key, 0);
        string result = "";

        // A max of -1 skips the full-band check. The last campaign therefore always shows
        // levelsCompleted - offset, with no upper limit.
        if (max != -1 && levelsCompleted > max)
        {
            result = "5 / 5";
        }
        else if (levelsCompleted <= offset)
        {
            result = "0 / 5";
        }
        else
        {
            // A count exactly equal to max lands here, not in the first branch, and shows max -
            // offset.
            result = $"{levelsCompleted - offset} / 5";
        }

        text.text = result;
    }
}
