using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the custom sounds and the looping music track. A null or unknown clip plays nothing.
/// </summary>
public class AudioControl : MonoBehaviour
{
    public static AudioControl Instance;

    public AudioSource MusicSource;
    public List<AudioSource> SoundSources = new List<AudioSource>();

    void Awake()
    {
        Instance = this;
        if (MusicSource == null)
        {
            MusicSource = gameObject.AddComponent<AudioSource>();
        }
    }

    /// <summary>
    /// The clip is looked up by name in ResourcesLoader.CustomSounds.
    /// </summary>
    public void Play(string clipName)
    {
        if (string.IsNullOrEmpty(clipName))
        {
            return;
        }

        Play(ResourcesLoader.Instance.GetClip(clipName));
    }

    /// <summary>
    /// Uses a sound source that is not playing, or adds a new one when all are busy.
    /// </summary>
    public void Play(AudioClip clip)
    {
        if (clip == null)
        {
            return;
        }

        AudioSource source = SoundSources.Find(x => x != null && !x.isPlaying);
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
            SoundSources.Add(source);
        }

        source.clip = clip;
        source.loop = false;
        source.Play();
    }

    /// <summary>
    /// Stops every sound source holding a clip of that name.
    /// </summary>
    public void StopSound(string clipName)
    {
        if (string.IsNullOrEmpty(clipName))
        {
            return;
        }

        foreach (AudioSource source in SoundSources)
        {
            if (source != null && source.clip != null && source.clip.name == clipName)
            {
                source.Stop();
            }
        }
    }

    /// <summary>
    /// Loops the named track. When that track already plays it keeps playing and only takes the
    /// new volume. A null or unknown name leaves the current music as it is.
    /// </summary>
    public void SetMusic(string musicName, float volume = 1f)
    {
        if (string.IsNullOrEmpty(musicName))
        {
            return;
        }

        AudioClip clip = ResourcesLoader.Instance.GetClip(musicName);
        if (clip == null)
        {
            return;
        }

        MusicSource.volume = volume;
        if (MusicSource.isPlaying && MusicSource.clip != null && MusicSource.clip.name == musicName)
        {
            return;
        }

        MusicSource.clip = clip;
        MusicSource.loop = true;
        MusicSource.Play();
    }
}
