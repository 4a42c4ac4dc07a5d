using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public static bool Mute;
    public static BattlefieldAudio BattlefieldAudioManager = new BattlefieldAudio();

    private void Awake()
    {
        instance = this;
    }

    public void PlayMusic(int index)
    {
    }

    public void PlayTapSfx(int index)
    {
    }

    public void SetMusicVolume(float volume)
    {
    }

    public void Play(int index)
    {
    }

    public class BattlefieldAudio
    {
        public BattlefieldAudioData battlefieldAudioData = new BattlefieldAudioData();
        public AudioClip MortarFiringAudioClip;

        public void PlayMortarCountdownAudio()
        {
        }
    }

    public class BattlefieldAudioData
    {
        public bool loop;
        public AudioSource audioSource;
    }
}
