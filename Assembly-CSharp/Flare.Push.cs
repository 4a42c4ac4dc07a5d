using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pushes the flare away shortly after it is enabled.
/// </summary>
public partial class Flare : MonoBehaviour
{
	Rigidbody _myBody = null;
	[SerializeField] IEnumerator _coroutine = null; //To kill later
	[SerializeField] Transform _gas = null;

	//Make sure to cache when the parent is then unparented
	Vector3 _localPosition;
	Quaternion _localRotation;


	//----Init----
	void Awake()
    {
		_myBody = gameObject.GetComponent<Rigidbody>();
	}

	void OnEnable()
    {
		//Fire after delay (srs.)
		_coroutine = DelayedFire();

		// The coroutine is kept so OnDisable can stop this same instance.
		StartCoroutine( _coroutine );
	}

	void OnDisable()
    {
		//Kill old delay, since if it is still going
		//it will bring back this dead object.
		StopCoroutine( _coroutine );
	}


	//----Code----
	public IEnumerator DelayedFire(float time = 0.2f)		//Delayed to not eat rigidbody on
    {												//First spawn / not messed w/ on awake
		yield return new WaitForSeconds( time );	//Remove delay to break physics

		// The force is applied in local space, so the push always goes along the flare's own
		// negative up axis.
		_myBody.AddRelativeForce( 0f, -1000f, 0f );
	}
}
