using UnityEngine;
namespace GameFundamentals
{
	public class GameFreeze : MonoBehaviour {

		[SerializeField]
		private bool pauseAudio = false;

		private float savedTimeScale = 1f;

		// setting timeScale to 0 will freeze game programatically
		// enabling this script:
		// 	* Saves current timeScale then sets it to 0
		//	* Pauses AudioListener if that option is set

		private void OnEnable() {

			// This is saved on every enable, so a slow motion scale of 0.5 comes back as 0.5
			// rather than 1.
			savedTimeScale = Time.timeScale;
			// With a timeScale of 0, scaled deltaTime is 0 and FixedUpdate stops, but Update and
			// OnGUI still run.
			Time.timeScale = 0;

			if( pauseAudio ) AudioListener.pause = true;
		}
		
		// disabling this script:
		// * returns timeScale to its prior value
		// * unpauses AudioListner if that option is set

		private void OnDisable() {

			Time.timeScale = savedTimeScale;

			if( pauseAudio ) AudioListener.pause = false;
		}

	}

}
