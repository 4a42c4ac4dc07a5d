using System.Collections;
using UnityEngine;

public class IntroText : MonoBehaviour
{
	public GameObject introText;

	public float TimeBeforeVisible;

	public float timeBeforeDelete;

	private void Start()
	{
	}

	/// <summary>
	/// This must be started with StartCoroutine. A direct call does nothing.
	/// </summary>
	private IEnumerator WaitBeforeVisible()
	{
		return null;
	}
}
