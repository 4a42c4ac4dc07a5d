using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelUnlockedChecker : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI _textLevelsCompleted;

	public Button[] levelButtons;

	public Sprite blackAndWhite;

	/// <summary>
	/// The offset parameter lets one key's data drive a shifted range of levelButtons.
	/// </summary>
	private void SetLevelsUI(string key, int offset)
	{
	}

	private void Start()
	{
	}

	public void GoToSelectCampaignMenuClicked()
	{
	}
}
