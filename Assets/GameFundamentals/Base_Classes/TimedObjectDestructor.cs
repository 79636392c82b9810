using UnityEngine;
namespace GameFundamentals
{
	//simple script that causes a GameObject to be destroyed at a set time
	public class TimedObjectDestructor : MonoBehaviour {

		//how long to live
		[SerializeField]
		private float life = 3;

		[SerializeField]
		private bool detachChildren = false;

		//start by starting countdown
		void Start() {
			// Invoke counts scaled time from Start, so a timeScale of 0 holds the object alive.
			Invoke( "KillNow", life );
		}

		//kill the game object that this script is attached to
		void KillNow() {
			if( detachChildren ) {
				// Unparented children are left out of the Destroy below and stay in the scene.
				transform.DetachChildren();
			}
			
			Destroy (gameObject);
		}
	}

}
