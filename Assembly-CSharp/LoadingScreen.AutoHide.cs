using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A frontend class for showing a loading screen while the game generates the first level,
/// then hiding it.
/// </summary>
public partial class LoadingScreen : MonoBehaviour
{

	//Because this is an init class there will be no standard Awake / Start -> Init split
	void Start ()
    {
		// The loading screen hides itself 1.5 seconds after the scene starts.
		StartCoroutine( LoadDelay( 1.5f ) );
	}

	//Wait, then hide the world space canvas
	IEnumerator LoadDelay(float time)
    {
		yield return new WaitForSeconds( time );
		// It is only hidden, not destroyed, so re-enabling it would not run Start again.
		gameObject.SetActive( false );
	}
}
