using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class LoadLevelsMenuManager : MonoBehaviour
{
	public GameObject loadLevelPopup;

	public static string key;

	/// <summary>
	/// The parameter hides the static field of the same name; the static one must be written as
	/// LoadLevelsMenuManager.key.
	/// </summary>
	public void ShowLoadLevelPopup(string key)
	{
		// Only a slot that holds a saved level opens the popup.
		if (PlayerPrefs.HasKey(key))
		{
			LoadLevelsMenuManager.key = key;
			this.loadLevelPopup.SetActive(true);
		}
	}
}
