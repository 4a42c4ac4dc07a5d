/*
 * Shows the gas bomb's death when OnEnemyDeath reports its own Health as dead. It plays the clip
 * unless muted, shows the death particle at its parent's origin, fades every child mesh to clear
 * over 0.3 s and then deactivates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Deactivates the gas bomb after it has been killed.
/// </summary>
public partial class GasDeathFade : MonoBehaviour
{
	[SerializeField] ParticleSystem _deathParticle = null;
	[SerializeField] AudioClip _meowAudio = null;
	AudioSource _audio = null;


	//----Init----
	void Awake ()
    {
		_audio = gameObject.AddComponent<AudioSource>();
		_audio.clip = _meowAudio;

		// Keeps the particle hidden until the death shows it.
		if( _deathParticle ) { _deathParticle.gameObject.SetActive( false ); }
	}
	
	void OnEnable()
    {
		GameManager.OnEnemyDeath += Die;
	}

	void OnDisable()
    {
		GameManager.OnEnemyDeath -= Die;
	}


	//----Code----
	void Die(HostileEntity entity)
    {
        var health = entity.Health;
        if( health == null || !health.IsDead || health.gameObject != gameObject ) { return; }
		
		StartCoroutine( FadeOut() );
	}

	IEnumerator FadeOut()
    {
		if( AudioManager.Mute == false ) { _audio.Play(); }
		// The Health setter clamps the value to the range 0 to max and raises OnHealthChanged with
		// 1.
		GetComponent<Health>().CurrentHealth = 1;

		if( _deathParticle )
        {
			_deathParticle.transform.localPosition = Vector3.zero;
			_deathParticle.gameObject.SetActive( true );
		}
		
		var meshes = GetComponentsInChildren<MeshRenderer>();
		for( int i = 0; i < meshes.Length; i++ )
        {
			var color = meshes[i].material.color;
			LeanTween.color( meshes[i].gameObject, Color.clear, 0.3f ).setFromColor( color );
		}
		yield return new WaitForSeconds( 0.3f );

		gameObject.SetActive( false );
	}
}
