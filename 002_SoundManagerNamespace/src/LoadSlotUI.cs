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
	}

	private void OnEnable()
	{
	}
}
