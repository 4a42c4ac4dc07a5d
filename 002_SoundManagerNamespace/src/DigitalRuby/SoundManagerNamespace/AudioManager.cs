using DigitalRuby.SoundManagerNamespace;
using UnityEngine;

namespace DigitalRuby.SoundManagerNamespace
{
    /// <summary>
    /// Unity serializes these public arrays by field name, so renaming one drops the sources
    /// assigned in the Inspector.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        private void Start()
        {
        }

        public void PlayDeathSound(int index)
        {
        }

        public void PlayGunSound(int index)
        {
        }

        public void PlayArtilleryExplosionSound(int index)
        {
        }

        public void PlayGrenadeExplosionSound(int index)
        {
        }

        public void PlayGameAndUserInterfaceSounds(int index)
        {
        }

        public void PlayFireDeathSounds(int index)
        {
        }

        public AudioSource[] DeathSounds;

        public AudioSource[] ArtilleryExplosionSounds;

        /// <summary>
        /// Keep this spelling; scenes and prefabs store their assignments under it.
        /// </summary>
        public AudioSource[] GreandeExplosionSounds;

        public AudioSource[] GunSounds;

        public AudioSource[] GameAndUserInterfaceSounds;

        public AudioSource[] FireDeathSounds;
    }
}
