/*
 * Shows introText after TimeBeforeVisible seconds through WaitBeforeVisible, then destroys it
 * timeBeforeDelete seconds after it appears.
 */
using System.Collections;
using UnityEngine;

public partial class IntroText : MonoBehaviour
{
	public GameObject introText;

	public float TimeBeforeVisible;

	public float timeBeforeDelete;

	private IEnumerator WaitBeforeVisible()
	{
		yield return new WaitForSeconds(TimeBeforeVisible);
		introText.SetActive(true);
		// timeBeforeDelete counts from when the text appears.
		yield return new WaitForSeconds(timeBeforeDelete);
		// Destroys the text object itself rather than hiding it.
		Destroy(introText);
	}
}
