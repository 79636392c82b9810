/*
 * Restores the stored listener volume on startup and writes the current volume back to PlayerPrefs
 * every frame.
 */
using UnityEngine;

[System.Serializable]
public class UnitySave : MonoBehaviour {

	static string audioVolumeKeyName = "sound volume";
	static double audioVolumeDefault = 1.0;
	
	protected virtual void Awake(){
		// Falls back to 1.0 when no volume has been stored yet.
		AudioListener.volume = PlayerPrefs.GetFloat(audioVolumeKeyName, (float) audioVolumeDefault);
	}
	
	protected virtual void Update () {
		PlayerPrefs.SetFloat(audioVolumeKeyName, AudioListener.volume);
	}
}
