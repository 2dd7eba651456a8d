/*
 * Plays the music and the sound effects, whose clips load through Resources by name. One kept
 * object holds the looping music, one piece at a time, and a source for each effect that plays;
 * looped effects run until StopEffect or StopAllEffectAndVoice.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : Singleton<AudioManager>
{
    private AudioSource bgmSource;
    private List<AudioSource> effectSources = new List<AudioSource>();

    private void Awake()
    {
        if (Singleton<AudioManager>.Instance.gameObject != gameObject)
        {
            DestroyObject(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    public void PlayBGM(string bgmName)
    {
        if (bgmSource == null)
        {
            bgmSource = gameObject.AddComponent<AudioSource>();
        }
        if (bgmSource.isPlaying && bgmSource.clip.name == bgmName)
        {
            return;
        }
        bgmSource.Stop();
        bgmSource.clip = Resources.Load<AudioClip>(bgmName);
        bgmSource.loop = true;
        bgmSource.Play();
    }

    public void PlayEffect(string effectName, bool loop = false)
    {
        AudioSource source = effectSources.Find(item => !item.isPlaying);
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
            effectSources.Add(source);
        }
        source.clip = Resources.Load<AudioClip>(effectName);
        source.loop = loop;
        source.Play();
    }

    public void StopEffect(string effectName)
    {
        foreach (AudioSource source in effectSources)
        {
            if (source.isPlaying && source.clip.name == effectName)
            {
                source.Stop();
            }
        }
    }

    public void StopAllEffectAndVoice()
    {
        foreach (AudioSource source in effectSources)
        {
            source.Stop();
        }
    }
}
