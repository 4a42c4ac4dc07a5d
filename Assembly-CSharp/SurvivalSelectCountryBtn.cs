using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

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
		highscoreTxt.text = PlayerPrefs.GetInt(highscoreSaveName).ToString();
	}

	/// <summary>
	/// Stores the country, the side (CampaignSelection 6 for the Central Powers, 5 for the Allies)
	/// and the save name the run's high score goes to, then starts survival in the level scene.
	/// </summary>
	public void SelectCountryBtnClicked()
	{
		PlayerPrefs.SetInt("BattlefieldCharacter", countryID);
		PlayerPrefs.SetInt("CampaignSelection", isCentralPower ? 6 : 5);
		PlayerPrefs.SetString("SurvivalHighscoreSaveName", highscoreSaveName);
		PlayerPrefs.SetInt("UserCreatedLevels", 0);
		SceneManager.LoadScene(1);
	}

}
