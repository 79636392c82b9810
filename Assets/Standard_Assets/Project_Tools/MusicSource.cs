/*
 * Keeps every enabled music AudioSource at one shared static volume. Enabled instances join a
 * static list. Setting volume clamps it to 0–1 and pushes it to each one. OnDisable leaves the
 * list and puts back the volume the source had when it was enabled.
 */
using System.Collections.Generic;
using UnityEngine;


/// This component sets its music volume property with the static MusicSource.volume.

[RequireComponent(typeof(AudioSource))]
public class MusicSource : MonoBehaviour
{
    private static float _volume = 1;
    private static List<MusicSource> allMusicSources = new List<MusicSource>();
    private float savedVolume = 1.0f;


    public static float volume
    {
        get { return _volume; }
        set
        {
            _volume = Mathf.Clamp01(value);
            for (int i = 0; i < allMusicSources.Count; i++)
                allMusicSources[i].UpdateVolume();
        }
    }



    void OnEnable()
    {
        allMusicSources.Add(this);
        // Saved before UpdateVolume overwrites it, so OnDisable can restore it.
        savedVolume = audio.volume;
        UpdateVolume();
    }
    void OnDisable()
    {
        allMusicSources.Remove(this);
        audio.volume = savedVolume;
    }
    void Start()
    {
        UpdateVolume();
        // The source ignores the AudioListener volume, so only the static volume sets its
        // loudness.
        audio.ignoreListenerVolume = true;
        if (audio.playOnAwake) audio.Play();
    }


    void UpdateVolume()
    {
        // return if destroyed/in the process of death
        if (!enabled) return;
        audio.volume = _volume;
    }
}
