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

	private void OnEnable()
	{
	}

	public void LoadLevel(int level)
	{
	}

	/// <summary>
	/// This is an iterator for StartCoroutine; returning null gives Unity nothing to iterate.
	/// </summary>
	public IEnumerator Loading()
	{
		return null;
	}
}
