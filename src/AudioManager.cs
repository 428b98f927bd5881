using System.Linq;
using UnityEngine;
using xLib.Asset;

/// <summary>
/// Plays the scene's sounds by name, and the background music in a loop.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    public AssetAudio[] sounds;
    public AssetAudio backgroundMusic;
    [HideInInspector] public AudioSource source, music;

    public override void Awake()
    {
        base.Awake();
        source = gameObject.AddComponent<AudioSource>();
        music = gameObject.AddComponent<AudioSource>();
        music.loop = true;
    }

    /// <summary>Plays the sound with that assetName at its volume and pitch; an unknown name plays nothing.</summary>
    public void Play(string soundName)
    {
        AssetAudio sound = sounds.FirstOrDefault(s => s.assetName == soundName);
        if (sound != null)
            Play(source, sound);
    }

    public void PlayBackgroundMusic()
    {
        Play(music, backgroundMusic);
    }

    static void Play(AudioSource on, AssetAudio sound)
    {
        on.clip = sound.clip;
        on.volume = sound.volume;
        on.pitch = sound.pitch;
        on.Play();
    }
}
