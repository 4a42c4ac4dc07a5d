/*
 * Holds an enemy tank's ammo and refills it on a timer that runs only while the component is
 * enabled. Each frame it sends the counts to the UI and updates the guns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class EnemyTankShooting : MonoBehaviour
{
	[SerializeField] bool _frontLine = false;
	/// <summary>
	/// Health.PreDeath reads this flag. A front-line tank's death goes to GameManager.OnBossDeath
	/// instead of straight to OnEnemyDeath.
	/// </summary>
	public bool FrontLine { get { return _frontLine; } set { _frontLine = value; } }

	[Header( "Ammo" )]
	[SerializeField] int _ammoMax = 15;
	[SerializeField] int _ammoAvailable = 7;
	[SerializeField] int _ammoPerClip = 5;

	public int AmmoMax { get { return _ammoMax; } set { _ammoMax = value; } }
	public int AmmoAvailable { get { return _ammoAvailable; } set { _ammoAvailable = value; } }
	public int AmmoPerClip { get { return _ammoPerClip; } set { _ammoPerClip = value; } }

	//Turret objects
	[SerializeField] Transform _shootingTurret = null;
	[SerializeField] Transform _shootingPoint = null;

	[Header( "Shooting" )]
	[SerializeField] bool _triggerUp;
	bool IsTriggerUp { get { return _triggerUp; } set { _triggerUp = value; } }

	[SerializeField] float _xOffset = -0.025f;
	[SerializeField] float _yOffset = 0.6f;
	[SerializeField] float _zForward = 1.4f;
	[SerializeField] float _zForwardDistance = 2.6f;

	IEnumerator _reload = null;


	//----Init----
	void OnEnable()
    {
		// Each enable makes a new enumerator, and the field keeps it so that OnDisable stops this
		// same instance.
		_reload = AmmoReload();
		StartCoroutine( _reload );
	}

	void OnDisable()
    {
		StopCoroutine( _reload );
	}


	//----Code----
	public void Update()
    {
		UI.Ammo( _ammoAvailable, _ammoMax );
		UpdateGuns();
	}

	/// <summary>
	/// Refills ammo by one clip every second, up to the maximum.
	/// </summary>
	/// <returns>The reload.</returns>
	IEnumerator AmmoReload()
    {
		while( true )
        {
			if( _ammoAvailable < _ammoMax )
            {
				//Clamp to the maximum
				float ammoAdded = _ammoAvailable + _ammoPerClip;
				// Adds one clip and clamps at the maximum: with the defaults, 7 becomes 12, then
				// 15, then stays at 15.
				_ammoAvailable = (int) Mathf.Min( ammoAdded, _ammoMax );
			}

			//This takes a while on purpose!
			yield return new WaitForSeconds( 1f );
		}
	}
}
