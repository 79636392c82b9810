/*
 * Scales each AudioSource's volume by a shared volume for its group name, so one SetGroupVolume
 * call reaches every component with that name on its next Update. Update registers an unknown name
 * at 1.0, then sets audio.volume to the instance volume times the group volume; for example 0.5 ×
 * 0.4 gives 0.2. The PlayClipAtPoint overloads build a temporary object with both components, set
 * it up, play it and destroy it after the clip's length.
 */
using UnityEngine;
using System.Collections.Generic;


/// Controls clips of AudioSources that give it to the component.
/// Sets a corresponding group's volume into this component instance's.

[RequireComponent(typeof(AudioSource))]
public class AudioGroup : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance and survives scene loads; it maps group name to a
    /// volume in 0–1.
    /// </summary>
    private static Dictionary<string, float> groups = new Dictionary<string, float>();
    public string groupName = "Sound FX";
    [SerializeField] [Range(0, 1)]
    private float _volume = 1;


    /// <summary>
    /// Clamps to 0–1, so a setter value of 1.5 is stored as 1.
    /// </summary>
    public float volume { get { return _volume; } set { _volume = Mathf.Clamp01(value); } }


    void Update()
    {
        // add the group if it's not referenced
        if (!groups.ContainsKey(groupName))
            groups.Add(groupName, 1.0f);

        // set component volume to the group's
        audio.volume = _volume * groups[groupName];
    }

    public static void PlayClipAtPoint(AudioClip clip, Vector3 position, string group, float volume = 1.0f)
    {
        var o = new GameObject("One shot audio", typeof(AudioSource), typeof(AudioGroup));
        o.transform.position = position;
        o.audio.clip = clip;
        o.GetComponent<AudioGroup>().volume = volume;
        o.GetComponent<AudioGroup>().groupName = group;
        o.audio.Play();
        Destroy(o, clip.length);
    }
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1.0f)
    {
        var o = new GameObject("One shot audio", typeof(AudioSource), typeof(AudioGroup));
        o.transform.position = position;
        o.audio.clip = clip;
        o.GetComponent<AudioGroup>().volume = volume;
        o.GetComponent<AudioGroup>().groupName = string.Empty;
        o.audio.Play();
        Destroy(o, clip.length);
    }

    public static void SetGroupVolume(string group, float newVolume)
    {
        // Registering first keeps the indexer write from throwing on a new name.
        if (!groups.ContainsKey(group))
            groups.Add(group, 1.0f);
        groups[group] = Mathf.Clamp01(newVolume);
    }

    /// <summary>
    /// Returns 0 for a name not yet registered, although Update and SetGroupVolume would register
    /// that name at 1.0.
    /// </summary>
    public static float GetGroupVolume(string group)
    {
        if (!groups.ContainsKey(group))
            return 0;
        return groups[group];
    }
}
