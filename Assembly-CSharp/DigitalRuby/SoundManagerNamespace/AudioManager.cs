/*
 * Plays a sound by category and index: each public Play method looks up one of six public
 * AudioSource arrays set on the component and calls Play on the element at the given index.
 */
using DigitalRuby.SoundManagerNamespace;
using UnityEngine;

namespace DigitalRuby.SoundManagerNamespace
{
    public class AudioManager : MonoBehaviour
    {
        private void Start()
        {
        }

        /// <summary>
        /// The index is used unchecked, so the caller must pass a value from zero to the array
        /// length minus one, or an IndexOutOfRangeException is thrown.
        /// </summary>
        public void PlayDeathSound(int index)
        {
            DeathSounds[index].Play();
        }

        public void PlayGunSound(int index)
        {
            GunSounds[index].Play();
        }

        public void PlayArtilleryExplosionSound(int index)
        {
            ArtilleryExplosionSounds[index].Play();
        }

        public void PlayGrenadeExplosionSound(int index)
        {
            GreandeExplosionSounds[index].Play();
        }

        public void PlayGameAndUserInterfaceSounds(int index)
        {
            GameAndUserInterfaceSounds[index].Play();
        }

        public void PlayFireDeathSounds(int index)
        {
            FireDeathSounds[index].Play();
        }

        public AudioSource[] DeathSounds;

        public AudioSource[] ArtilleryExplosionSounds;

        /// <summary>
        /// Read by PlayGrenadeExplosionSound.
        /// </summary>
        public AudioSource[] GreandeExplosionSounds;

        public AudioSource[] GunSounds;

        public AudioSource[] GameAndUserInterfaceSounds;

        public AudioSource[] FireDeathSounds;
    }
}
