using System;
using UnityEngine;

/// <summary>
/// Plays the menu music, the tap sound and the numbered game sounds; the static members serve the
/// scripts that have no reference to it.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public static bool Mute;
    public static BattlefieldAudio BattlefieldAudioManager = new BattlefieldAudio();

    public AudioSource[] music;
    public AudioSource[] tapSfx;
    public AudioSource[] sounds;
    public BattlefieldAudio battlefieldAudio = new BattlefieldAudio();

    /// <summary>
    /// One manager lives across scenes; a copy in a reloaded scene removes itself.
    /// </summary>
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        BattlefieldAudioManager = battlefieldAudio;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Loops the track at the stored music volume.
    /// </summary>
    public void PlayMusic(int index)
    {
        music[index].loop = true;
        music[index].volume = PlayerPrefs.GetFloat("MusicVolume", 1);
        music[index].Play();
    }

    public void PlayTapSfx(int index)
    {
        PlaySound(tapSfx[index]);
    }

    public void SetMusicVolume(float volume)
    {
        foreach (AudioSource track in music)
        {
            track.volume = volume;
        }
    }

    public void Play(int index)
    {
        PlaySound(sounds[index]);
    }

    static void PlaySound(AudioSource source)
    {
        if (Mute == false)
        {
            source.Play();
        }
    }

    [Serializable]
    public class BattlefieldAudio
    {
        public BattlefieldAudioData battlefieldAudioData = new BattlefieldAudioData();
        public AudioClip MortarFiringAudioClip;
        public AudioClip MortarCountdownAudioClip;

        public void PlayMortarCountdownAudio()
        {
            battlefieldAudioData.audioSource.clip = MortarCountdownAudioClip;
            PlaySound(battlefieldAudioData.audioSource);
        }
    }

    [Serializable]
    public class BattlefieldAudioData
    {
        public bool loop;
        public AudioSource audioSource;
    }
}
