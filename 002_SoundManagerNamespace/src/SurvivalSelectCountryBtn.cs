using UnityEngine;
using TMPro;

/// <summary>
/// Button for choosing a side, with the high score kept for that choice.
/// </summary>
public class SurvivalSelectCountryBtn : MonoBehaviour
{
    public bool isCentralPower;
    public int countryID;
    public TextMeshProUGUI highscoreTxt;
    /// <summary>
    /// Each button needs its own save name, or two sides would share one high score.
    /// </summary>
    public string highscoreSaveName;

	private void Start()
	{
	}

	public void SelectCountryBtnClicked()
	{
	}

}
