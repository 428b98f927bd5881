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
    [HideInInspector] public AudioSource music;
    /// <summary>One source a sound, so that a sound doesn't cut off another.</summary>
    AudioSource[] sources;

    public override void Awake()
    {
        base.Awake();
        sources = sounds.Select(s => gameObject.AddComponent<AudioSource>()).ToArray();
        music = gameObject.AddComponent<AudioSource>();
        music.loop = true;
    }

    /// <summary>Plays the sound with that assetName at its volume and pitch; an unknown name plays nothing.</summary>
    public void Play(string soundName)
    {
        int i = sounds.FindIndex(s => s.assetName == soundName);
        if (i >= 0)
            Play(sources[i], sounds[i]);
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
