/*
 * Sets its text once, on Awake, to the string for the saved Language setting: 1 to 4 pick Russian,
 * French, Spanish and Chinese.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LanguageText : MonoBehaviour
{
	public string englishLanguage;

	public string russianLanguage;

	public string frenchLanguage;

	public string spanishLanguage;

	public string chineseLanguage;

	private int selectedLanguage;

	private TextMeshProUGUI languageText;

	private void Awake()
	{
		languageText = GetComponent<TextMeshProUGUI>();
		selectedLanguage = PlayerPrefs.GetInt("Language");
		switch (selectedLanguage)
		{
			case 1:
				languageText.text = russianLanguage;
				break;
			case 2:
				languageText.text = frenchLanguage;
				break;
			case 3:
				languageText.text = spanishLanguage;
				break;
			case 4:
				languageText.text = chineseLanguage;
				break;
			// Any other value, including 0 when the setting was never saved, falls back to
			// English.
			default:
				languageText.text = englishLanguage;
				break;
		}
	}
}
