/*
 * Plays this object's death once OnEnemyDeath reports its own Health as dead. The clip plays
 * unless muted, and after 0.7 s every child mesh fades to clear over 0.5 s. The object then
 * deactivates, 1.2 s after the death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A simpler DeathFade: plays the death sound, then fades the meshes out and deactivates.
/// </summary>
public class DeathFireFade : MonoBehaviour
{
	[SerializeField] AudioClip _meowAudio = null;
	AudioSource _audio = null;


	//----Init----
	void Awake ()
    {
		_audio = gameObject.AddComponent<AudioSource>();
		_audio.clip = _meowAudio;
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
		
		// Every enemy death reaches every subscriber, so only a match on this GameObject starts
		// the fade.
		if( health != null && health.IsDead == true && health.gameObject == gameObject )
        {
			StartCoroutine( FadeOut() );
		}
	}

	IEnumerator FadeOut()
    {
		if( AudioManager.Mute == false ) { _audio.Play(); }
		yield return new WaitForSeconds( 0.7f );

		var meshes = GetComponentsInChildren<MeshRenderer>();
		for( int i = 0; i < meshes.Length; i++ )
        {
			var color = meshes[i].material.color;
			LeanTween.color( meshes[i].gameObject, Color.clear, 0.5f ).setFromColor( color );
		}
		yield return new WaitForSeconds( 0.5f );

		gameObject.SetActive( false );
	}
}
