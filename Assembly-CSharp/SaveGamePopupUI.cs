using TMPro;
using UnityEngine;

public class SaveGamePopupUI : MonoBehaviour
{
	// UI components
	public TMP_InputField levelNameInputField;
	public TextMeshProUGUI levelNameInputFieldErrorTxt;
	public TextMeshProUGUI levelNameCharactersLeftTxt;

	// Reference scripts
	private SaveLoadManager saveLoadManager; 

	/// <summary>
	/// Characters left is characterLimit minus text length; for example, a limit of 30 with 12
	/// typed gives 18. A characterLimit of 0 gives a negative count.
	/// </summary>
	public void SetCharactersLeftText()
	{
		levelNameInputFieldErrorTxt.text = "";
		levelNameCharactersLeftTxt.text = InputFieldCharactersLeft(levelNameInputField).ToString() + " characters left";
	}

	public void SaveGameBtnClicked()
	{
		// The save runs only while this popup object is itself active.
		if(gameObject.activeSelf == true)
		{
			FindObjectOfType<SaveLoadManager>().SaveGame(levelNameInputField.text,
				error => print("Error saving game"),
				success => FindObjectOfType<SaveLoadUI>().DisplaySavedLevel(success));
			// After the button is clicked, play our loading screen animator
			FindObjectOfType<SceneChanger>().GetComponent<Animator>().SetTrigger("FadeOut");
			GameObject.Find("----LoadingScreen----").GetComponent<LoadingScreen>().loadingScreen.SetActive(true);
		}
	}

	void Awake()
	{
		// Find the saveLoadManager through a static method
		saveLoadManager = (SaveLoadManager)FindObjectOfType(typeof(SaveLoadManager));
	}

	private int InputFieldCharactersLeft(TMP_InputField inputField)
	{
		// Find the difference between the input field's character limit and the # of chars in its text
		return inputField.characterLimit - inputField.text.Length;
	}

	void OnEnable()
	{
		// This runs before the field is cleared, so the count reflects the previous text.
		SetCharactersLeftText();
		// clear our text text
		levelNameInputField.text = "";
	}
}
