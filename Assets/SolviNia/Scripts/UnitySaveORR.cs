/*
 * Reads the saved music and sound-effect volumes from PlayerPrefs on wake, defaulting each to 1
 * when no value is stored, then writes both current volumes back every frame so later changes
 * persist.
 */
using UnityEngine;

[System.Serializable]
public class UnitySaveORR : MonoBehaviour
{
    private static string musicVolumeKeyName = "music volume";
    private static double musicVolumeDefault = 1;

    private static string soundEffectsVolumeKeyName = "sound volume";
    private static double soundEffectsVolumeDefault = 1;
    // Use this for initialization

    public void Awake()
    {
        // The double defaults are cast because GetFloat takes a float fallback.
        AudioListener.volume = PlayerPrefs.GetFloat(soundEffectsVolumeKeyName, (float)soundEffectsVolumeDefault);
        MusicSource.volume = PlayerPrefs.GetFloat(musicVolumeKeyName, (float)musicVolumeDefault);
    }

    // Update is called once per frame
    public void Update()
    {
        PlayerPrefs.SetFloat(musicVolumeKeyName, MusicSource.volume);
        PlayerPrefs.SetFloat(soundEffectsVolumeKeyName, AudioListener.volume);
    }
}
