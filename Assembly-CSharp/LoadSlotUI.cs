using TMPro;
using UnityEngine;

public class LoadSlotUI : MonoBehaviour
{
	/// <summary>
	/// Each slot instance holds its own key, unlike the static key in LoadLevelsMenuManager.
	/// </summary>
	public string key;

	private string savedLevelName;

	private TextMeshProUGUI loadSlotName;

	private void Awake()
	{
		this.loadSlotName = base.GetComponentInChildren<TextMeshProUGUI>();
	}

	/// <summary>
	/// The slot shows the name its level was saved under.
	/// </summary>
	private void OnEnable()
	{
		this.savedLevelName = PlayerPrefs.GetString(this.key + "name");
		this.loadSlotName.text = this.savedLevelName;
	}
}
