/*
 * Locks and greys out the level buttons beyond the player's progress, using the completed count
 * stored in PlayerPrefs.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelUnlockedChecker : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI _textLevelsCompleted;

	public Button[] levelButtons;

	public Sprite blackAndWhite;

	private void SetLevelsUI(string key, int offset)
	{
		int levelsCompleted = PlayerPrefs.GetInt(key, 0);
		_textLevelsCompleted.text = levelsCompleted.ToString();

		// The completed levels and the next one stay playable.
		for (int i = 0; i < levelButtons.Length; i++)
		{
			// With offset 0 and 3 completed, buttons 0 to 3 stay usable and 4 on lock; a missing
			// key reads as 0, leaving button 0.
			if (i + offset > levelsCompleted)
			{
				levelButtons[i].image.sprite = blackAndWhite;
				levelButtons[i].interactable = false;
			}
		}
	}

	private void Start()
	{
		SetLevelsUI(GameManager.TOTAL_LEVELS_COMPLETED_STR_KEY, 0);
	}

	public void GoToSelectCampaignMenuClicked()
	{
		gameObject.SetActive(false);
	}
}
