/*
 * Pushes the projectile each frame. On touching anything with Health it deals 50 damage, unless
 * the target is invulnerable to other enemies, and then deactivates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A half aimable projectile that damages whatever it touches.
/// </summary>
[RequireComponent( typeof( Rigidbody ) )]
public partial class Grenade : MonoBehaviour
{
	[SerializeField] float _acceleration = 5f;

	const float DEFAULT_DAMAGE = 50;

	Rigidbody _rigidBody = null;


	//----Init----
	void Awake()
    {
		_rigidBody = GetComponent<Rigidbody>();
	}

	void OnEnable()
    {
		StartCoroutine( AccelerateSelf( _acceleration ) );
	}


	//----Code----
	void OnTriggerEnter(Collider collider)
    {
        var health = collider.GetComponent<Health>();
		if( health == null ) { return; }

		if( !health.InvulnerableToOtherEnemies )
        {
			// The shield is not bypassed, so while the target has shield left the hit lowers only
			// the shield.
			health.TakeDamage( DEFAULT_DAMAGE, ignoreShield: false, ignoreI_Frames: false );
		}
		
		gameObject.SetActive( false );
	}

	IEnumerator AccelerateSelf(float accel = 4f)
    {
		while( gameObject.activeSelf )
        {
			//Cache transform to not waste performance
			var trans = transform;
			var up = trans.up;
			var pos = trans.position - ( trans.position * 0.4f );

			// The force points along -up, scaled by accel plus 0.6 of z: at z = 5 with accel 5 the
			// magnitude is 8.
			_rigidBody.AddForce( up * -( accel + pos.z ) );
			yield return null;
		}
	}
}
