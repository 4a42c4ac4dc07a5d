using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A frontend class for showing intro text while the game generates the first level,
/// then hiding it.
/// </summary>
public partial class IntroText : MonoBehaviour
{
	//Because this is an init class there will be no standard Awake / Start -> Init split
	void Start ()
    {
		StartCoroutine( WaitBeforeVisible() );
		// The intro text hides itself 4 seconds after the scene starts.
		StartCoroutine( LoadDelay( 4f ) );
	}

	//Wait, then hide the world space canvas
	IEnumerator LoadDelay(float time)
    {
		yield return new WaitForSeconds( time );
		// It is only hidden, not destroyed, so re-enabling it would not run Start again.
		gameObject.SetActive( false );
	}
}
