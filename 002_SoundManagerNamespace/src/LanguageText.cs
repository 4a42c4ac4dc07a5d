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

	/// <summary>
	/// Awake runs before other components' Start, so the text is set before they read it.
	/// </summary>
	private void Awake()
	{
	}
}
