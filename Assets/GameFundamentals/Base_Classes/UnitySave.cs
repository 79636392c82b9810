using UnityEngine;

namespace GameFundamentals {
	public class UnitySave : MonoBehaviour {
		
		void OnEnable() {
			// Restore runs on every enable, and Save runs on every disable.
			Restore();
		}

		// in case the game is quit with Alt+F4
		void OnApplicationQuit() {
		
			Save();
		}
		
		/// <summary>
		/// Unity calls this both when the application pauses and when it resumes, so Save must be
		/// safe to run repeatedly.
		/// </summary>
		void OnApplicationPause() {
		
			Save();
		}
		
		void OnDisable() {
		
			//save when Object is inactive or we quit game
			Save();
		}
		
		//overridden by child classes to bring up saved settings
		//by default, nothing happens
		protected virtual void Restore() {

		}
		
		//overridden by child classes to save settings
		protected virtual void Save() {

		}

	}
}
