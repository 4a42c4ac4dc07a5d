using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;			//UnityEvents for misc

/// <summary>
/// Health of any tank based on some events, projectiles are now in charge of
/// ALL of the collision events which shouldn't (shouldn't?) break.
/// </summary>
public partial class Health : MonoBehaviour
{
	[SerializeField] bool _invulnerableToOthers = false;
	public bool InvulnerableToOtherEnemies { get { return _invulnerableToOthers; } set { _invulnerableToOthers = value; } }

	[SerializeField] float _maxHealth = 0;
	[SerializeField] float _currentHealth = 0;
  
	[SerializeField] float _maxShield = 0;
	[SerializeField] float _currentShield = 0;

	[SerializeField] float _iDSeconds = 0.5f;
	IEnumerator _coroutine = null;
	
	/// <summary> Invokes AFTER health is changed, with main value </summary>
	public System.Action<float> OnHealthChanged = delegate { };
	/// <summary> Invokes AFTER shield is changed, with main value </summary>
	public System.Action<float> OnShieldChanged = delegate { };

	/// <summary> Invokes BEFORE applying values </summary>
	public UnityEvent OnDamaged;
	/// <summary> Invokes BEFORE applying values </summary>
	public UnityEvent OnHealed;

	/// <summary> Invokes AFTER health is changed, with sub value </summary>
	public UnityEvent OnShieldDamaged;
	/// <summary> Invokes AFTER shield is changed, with sub value </summary>
	public UnityEvent OnShieldHealed;
	
	/// <summary> Invokes BEFORE destroying </summary>
	public UnityEvent OnDeath;
	
	[SerializeField] bool _isDead = false;
	
	//Invicual Frames (IFrames) at, but not limited to, cut scenes.
	bool _iFrames;
	public bool IFrames {
		get { return _iFrames; }
		set {
			_iFrames = value;
			// This needs a ParticleSystem somewhere in the children, even an inactive one, or
			// setting IFrames fails.
			GetComponentInChildren<ParticleSystem>( includeInactive: true ).gameObject.SetActive( value );
		}
	}


	//----Init----
	void OnEnable()
    {
		//Set defaults in case something is broken
		CurrentHealth = _maxHealth;
		CurrentShield = _maxShield;
	}


	//----Code----
	public void TakeDamage(float value, bool ignoreShield, bool ignoreI_Frames)
    {
		//Early quits
		if( _iFrames != false && ignoreI_Frames == false ) { return; }
		// A zero or negative value that bypasses the shield does nothing.
		if( value <= 0 && ignoreShield != false ) { return; }
		// A hit that meets no shield goes to health.
		if( value > 0 && CurrentShield <= 0 ) { ignoreShield = true; }
		
		//Check before doing changes (no particle firing for 0 dmg)
		if( value > 0 )
        {
			OnDamaged.Invoke();

			//Tank can fart in the face in _iDSeconds seconds
			if( !( value < 0 ) && gameObject.CompareTag( "Enemy" ) ) { SetIDTemp(); }
			
			// Death is checked against the health this hit leaves, so the killing hit starts
			// PreDeath. _isDead makes sure it starts only once.
			if( _currentHealth - ( ignoreShield ? value : 0 ) <= 0 && !_isDead )
            {
				//Set to dead to not trigger this again
				_isDead = true;
				DestroySet();

				//Cut scene, invincibility
				IFrames = true;

				StartCoroutine( PreDeath() );
			}
		}
		
		//If we bypass shield, call change then end
		if( ignoreShield == true )
        {
			// Only damage that bypasses or meets no shield lowers health. Other hits lower only
			// the shield.
			CurrentHealth -= value;
		}

		else if( value > 0 )
        {
			OnShieldDamaged.Invoke();
		}

		//Healing
		else if( value < 0 )
        {
			//Restarting a coroutine is better than not, we may randomly grant
			//more efficiency, stop it, then do so
			if( _coroutine == null || !_coroutine.MoveNext() ) 
			{
				// OnHealed and a restore start only when no RestoreIDAfterTime is tracked, or the
				// tracked one has finished.
				StartCoroutine( RestoreIDAfterTime() );
				OnHealed.Invoke();
			}
			CurrentHealth -= value;
		}

		//Set special shield values
		if( CurrentShield == 0 ) { ShieldItem( false ); }

		//Normal damage
		else if( value >= 0 )
		{
			//Only reduce shield by value, NOT the ignoreShield
			CurrentShield -= value;
		}
	}

    IEnumerator RestoreIDAfterTime()
    {
		yield return new WaitForSeconds( _iDSeconds );
		IFrames = false;
		_coroutine = null;
	}

	//Delay for x seconds ( + / - p ), then kill / disable self & cut scene
	IEnumerator PreDeath(float time = 2f, float variation = 2.5f)
    {
		// With the defaults this waits a random time between 0.8 and 2 seconds.
		float deathTime = Random.Range( time, time / variation );
		yield return new WaitForSeconds( deathTime );

		//Invoke unity events first, non-enemies don't want to bee deleted before we (self) check our tag below
		OnDeath.Invoke();
		StartCoroutine( FadeOutAndDestroy() );

		//Count the death: an enemy's as a kill, any other unit's as a loss
		BattleStatistics.CountDeath( CompareTag( "Enemy" ), attackMenuSoldierValue );

		HostileEntity entity = null;
        if( CompareTag( "Enemy" ) )
        {
            entity = new EnemyShip();
            entity.Health = this;

            // Front line enemies report to OnBossDeath, which passes them on to OnEnemyDeath.
            EnemyTankShooting tankShooting = GetComponent<EnemyTankShooting>();
            if( tankShooting && tankShooting.FrontLine )
            {
                GameManager.OnBossDeath( entity, null );
                yield break;
            }
        }

        // For a non-Enemy boss, entity is still null at this point: it is cut, not reported.
        if( IsBoss )
		{
			if( entity != null ) { entity.Boss = new BossShip(); }
			GameManager.CurrentNode.DoCut( 1 );
		}

		//Only enemies are reported, the listeners read entity.Health
		if( entity == null ) { yield break; }

		GameManager.OnEnemyDeath( entity );
    }

    public void NetworkShenanigans()
    {
	}

	public bool IsDead { get { return _isDead; } set { _isDead = value; } }

	//Setter only at current time, use molten item after
	public float CurrentHealth {
		get { return _currentHealth; }
		set {	//When health is changed, clamp it, invoke change events
			// Health is always kept between 0 and _maxHealth, and listeners are told the clamped
			// value.
			_currentHealth = Mathf.Clamp( value, 0, _maxHealth );
			OnHealthChanged( _currentHealth );
		}
	}

	//Getter & Setter for shields
	public float MaxShield { get { return _maxShield; } }
	public float CurrentShield {
		get { return _currentShield; }
		set {   //When health is changed, clamp it, invoke change events
			// The shield is always kept between 0 and _maxShield.
			_currentShield = Mathf.Clamp( value, 0, _maxShield );
			OnShieldChanged( _currentShield );
		}
	}


	/// <summary>
	/// This raises only the cap. The current shield is refilled only by OnEnable or the setter.
	/// </summary>
	public void AddPermShieldValue(float value) { _maxShield = _maxShield + value; }
}
