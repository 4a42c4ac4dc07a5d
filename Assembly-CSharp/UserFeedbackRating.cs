using UnityEngine;
using UnityEngine.SceneManagement;

public class UserFeedbackRating : MonoBehaviour
{
	/// <summary>
	/// Each level (scene) keeps its own rating.
	/// </summary>
	private void Start()
	{
		playerPrefsKey = feedbackSaveName + SceneManager.GetActiveScene().name;
		audioSource = GetComponent<AudioSource>();
	}

	/// <summary>
	/// Takes the feedback type as a string, so button bindings must pass the value that callers
	/// agree on.
	/// </summary>
	public void ProvideFeedback(string feedbackType)
	{
		PlayerPrefs.SetString(playerPrefsKey, feedbackType);
		feedbackRatingPanel.SetActive(false);
		ratedMessagePanel.SetActive(true);
		audioSource.clip = feedbackConfirmationSound;
		audioSource.Play();
	}

	/// <summary>
	/// A level already rated shows the rated message instead of the rating panel.
	/// </summary>
	public void Show()
	{
		bool rated = PlayerPrefs.HasKey(playerPrefsKey);
		rateLevelDifficultyPanelBackground.SetActive(true);
		feedbackRatingPanel.SetActive(!rated);
		ratedMessagePanel.SetActive(rated);
	}

	public void Hide()
	{
		rateLevelDifficultyPanelBackground.SetActive(false);
	}

	/// <summary>
	/// Private, unlike feedbackSaveName, so only this class sets the PlayerPrefs key it uses.
	/// </summary>
	private string playerPrefsKey;

	public string feedbackSaveName;

	public GameObject rateLevelDifficultyPanelBackground;

	public GameObject feedbackBtn;

	public GameObject feedbackRatingPanel;

	public GameObject ratedMessagePanel;

	public AudioClip feedbackConfirmationSound;

	public AudioClip feedbackBtnClickSound;

	private AudioSource audioSource;
}
