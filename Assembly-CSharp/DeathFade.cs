/*
 * Plays an enemy's death when GameManager.OnEnemyDeath reports this object's own Health as dead.
 * It plays a sound, shows a pooled particle, scales the object up, fades its meshes and then
 * deactivates it. Each enable resets the scale and starts a random spin, and Die stays subscribed
 * only while the object is enabled. _percentFadeBeforeDestroy splits the fade time so that the
 * colour fade ends when the scale tween ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Deactivates the enemy tank after they have died, has them do an expanding spin
/// thing to look unique and gives them an alpha fade on death.
/// </summary>
public class DeathFade : MonoBehaviour
{
	/// <summary>
	/// The death tween grows x and y to this value, while z stays at 1.
	/// </summary>
	[SerializeField] float _maxScale = 3f;
	[SerializeField] float _baseTime = 0.7f;
	[SerializeField] float _timeRandomness = 0.7f;
	[SerializeField] float _fadeTime = 1;
	[SerializeField] float _percentFadeBeforeDestroy = 0.8f;

	[SerializeField] ParticleSystem _deathParticle = null;
	[SerializeField] AudioClip _meowAudio = null;
	AudioSource _audio = null;


	//----Init----
	void Awake ()
    {
		_audio = gameObject.AddComponent<AudioSource>();
		_audio.clip = _meowAudio;

		if( _deathParticle )
        {
			// The next particle from the EnemyDeath pool replaces the assigned one, so the
			// assigned particle only decides whether a particle is used at all.
			var index = ParticleFX.FindParticleInfo( FXType.EnemyDeath );
			_deathParticle = ParticleFX.Pools[index].GetNext();
		}
	}
	
	void OnEnable()
    {
		StopAllCoroutines();
		Rotating();

		this.transform.localScale = new Vector3( 1f, 1f, 1f );
		GameManager.OnEnemyDeath += Die;
		
	}

	void OnDisable()
    {
		GameManager.OnEnemyDeath -= Die;

		if( _deathParticle )
        {
			_deathParticle.gameObject.SetActive( false );
		}

	}


	//----Code----
	void Die(HostileEntity entity)
    {
        //Ignore unless this object is the one that died
        var health = entity.Health;
		if( health == null || !health.IsDead || health.gameObject != gameObject ) { return; }
		
		StartCoroutine( FadeOut() );
	}

	void Rotating()
    {
		// With the default values the object spins 2.25 to 3 full turns (810 to 1080 degrees) over
		// 0.7 to 1.4 seconds.
		float rotation = 360f * Random.Range( 2.25f, 3f );
		float time = _baseTime + Random.Range( 0, _timeRandomness );

		LeanTween.rotateAround( gameObject, gameObject.transform.up, rotation, time );
	}

	IEnumerator FadeOut()
    {
		if( AudioManager.Mute == false ) { _audio.Play(); }
		GetComponent<Health>().CurrentHealth = 1;

		if( _deathParticle )
        {
			_deathParticle.transform.localPosition = Vector3.zero;
			_deathParticle.gameObject.SetActive( true );
		}

		LeanTween.scale( gameObject, new Vector3( _maxScale, _maxScale, 1f ), _fadeTime );
		// With the defaults the scale tween runs for 1 s. The meshes start fading at 0.8 s and
		// fade for 0.2 s, and the object deactivates at 1 s.
		yield return new WaitForSeconds( _fadeTime * _percentFadeBeforeDestroy );

		var meshes = GetComponentsInChildren<MeshRenderer>();
		for( int i = 0; i < meshes.Length; i++ )
        {
			var color = meshes[i].material.color;
			LeanTween.color( meshes[i].gameObject, Color.clear, _fadeTime * 0.2f ).setFromColor( color );
		}
		yield return new WaitForSeconds( _fadeTime * ( 1f - _percentFadeBeforeDestroy ) );

		gameObject.SetActive( false );
	}
}
