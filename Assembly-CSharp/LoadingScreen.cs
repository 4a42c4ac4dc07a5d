using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class LoadingScreen : MonoBehaviour
{
	public Image loadingBar;

	public Text progressTxt;

	public GameObject loadingScreen;

	private int levelToLoad;

	/// <summary>
	/// Unity's AsyncOperation tracks scene-load progress between frames.
	/// </summary>
	private AsyncOperation async;

	/// <summary>
	/// Each showing starts from an empty bar.
	/// </summary>
	private void OnEnable()
	{
		loadingBar.fillAmount = 0f;
		progressTxt.text = "0%";
	}

	/// <summary>
	/// Shows the screen, which may have hidden itself, then loads the level behind it.
	/// </summary>
	public void LoadLevel(int level)
	{
		levelToLoad = level;
		loadingScreen.SetActive(true);
		StartCoroutine(Loading());
	}

	/// <summary>
	/// This is an iterator for StartCoroutine; it runs until the scene has loaded.
	/// </summary>
	public IEnumerator Loading()
	{
		async = SceneManager.LoadSceneAsync(levelToLoad);
		while (!async.isDone)
		{
			// Unity holds progress at 0.9 until the scene activates, so 0.9 shows as a full bar.
			float progress = Mathf.Clamp01(async.progress / 0.9f);
			loadingBar.fillAmount = progress;
			progressTxt.text = Mathf.RoundToInt(progress * 100f) + "%";
			yield return null;
		}
	}
}
