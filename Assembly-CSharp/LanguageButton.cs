/*
 * Shows CryllicText only when the saved Language setting is 1, and LatinText for every other
 * value.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LanguageButton : MonoBehaviour
{
	public int languageInt;

	public TextMeshProUGUI CryllicText;
	public TextMeshProUGUI LatinText;

	private void Start()
	{
		languageInt = PlayerPrefs.GetInt("Language");
		CryllicText.gameObject.SetActive(languageInt == 1);
		LatinText.gameObject.SetActive(languageInt != 1);
	}
}
