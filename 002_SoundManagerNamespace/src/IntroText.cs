using System.Collections;
using UnityEngine;

public partial class IntroText : MonoBehaviour
{
	public GameObject introText;

	public float TimeBeforeVisible;

	public float timeBeforeDelete;

	/// <summary>
	/// This must be started with StartCoroutine. A direct call does nothing.
	/// </summary>
	private IEnumerator WaitBeforeVisible()
	{
		return null;
	}
}
