using UnityEngine;
using System.Collections.Generic;

namespace GameFundamentals
{

	//component makes sure every object it's added to has an AudioSource Component
	[RequireComponent (typeof(AudioSource))]
	public class AudioGroup : MonoBehaviour {

		private static Dictionary<string, float> groups = new Dictionary<string, float>();
		
		public string groupName = "Sound FX";

		[SerializeField, Range(0, 1)]
		private float _volume = 1; //default volume is full volume.

		//property for getting and setting the volume value
		public float volume {
		    get { return _volume; }
		    set { _volume = Mathf.Clamp01(value); }
		}

		void Update () {

			if (!groups.ContainsKey(groupName)) {
				groups.Add(groupName, 1);
			}

			//every frame update the actual audio source volume to match the Editor setting
			audio.volume = _volume * groups[groupName];
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, string group, float volume = 1) {
			// Create a temporary game object at position
			var go = new GameObject("One shot audio", new System.Type[] {typeof(AudioSource), typeof(AudioGroup)}) {
				transform = { position = position }
			};

			go.audio.clip = clip;
			go.GetComponent<AudioGroup>().volume = volume;
			go.GetComponent<AudioGroup>().groupName = group;
			go.audio.Play();
			Destroy(go , clip.length) ;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) {
			// Create a temporary game object at position
			var go = new GameObject("One shot audio", new System.Type[] {typeof(AudioSource), typeof(AudioGroup)}) {
				transform = { position = position }
			};

			go.audio.clip = clip;
			go.GetComponent<AudioGroup>().volume = volume;
			go.GetComponent<AudioGroup>().groupName = "";
			go.audio.Play();
			Destroy(go , clip.length) ;
		}

		public static void SetGroupVolume(string group, float newVolume) {
			if (!groups.ContainsKey(group)) {
				groups.Add(group, 1);
			}

			groups[group] = Mathf.Clamp01(newVolume);
		}

		public static float GetGroupVolume(string group) {
			if (!groups.ContainsKey(group)) {
				return 0;
			}

			return groups[group];
		}
	}

}
