using UnityEngine;
namespace GameFundamentals
{
	public class SceneLoad : MonoBehaviour {
		
		public enum TimeMachineMode {LoadLevel, 
									 LoadLevelAdditive,
									 LoadLevelAsync,
									 LoadLevelAddititveAsync};
		
		[SerializeField]
		private TimeMachineMode mode;

		[SerializeField]
		private ThreadPriority threadPriority;

		private AsyncOperation asyncObject;

		//name of level to load

		public string levelToLoad = "";

		[SerializeField]
		private bool warpAtStart = false;

		private void Start() {

			//if true, this component will load next level as soon as
			// it hits Start.
			
			if( warpAtStart ) {
				Warp();
			}
		}

		//calling this function will change scenes via whichever "mode" you

		//select in the editor
		public void Warp() {
			
			if( enabled == false ) return;

			switch( mode ) {

				case TimeMachineMode.LoadLevel:
						// A plain load replaces the current scene, while the additive modes keep
						// the current objects alive.
						Application.LoadLevel( levelToLoad );
					break;

				case TimeMachineMode.LoadLevelAdditive:
						Application.LoadLevelAdditive( levelToLoad );
					break;

				case TimeMachineMode.LoadLevelAsync:

						// The loading priority is global and is set before the call so that it
						// applies to this load.
						Application.backgroundLoadingPriority = threadPriority;

						// The operation is kept so GetProgress can report on it.
						asyncObject = Application.LoadLevelAsync( levelToLoad );
					break;
				
				case TimeMachineMode.LoadLevelAddititveAsync:

						Application.backgroundLoadingPriority = threadPriority;
						asyncObject = Application.LoadLevelAdditiveAsync( levelToLoad );
					break;
		
			}

		}

		//returns how far along the async operation is if possible
		public float GetProgress() {

			// This returns 0 for the synchronous modes and before Warp has run. Otherwise it
			// follows the operation's progress.
			if( asyncObject == null ) return 0;
			return asyncObject.progress;
		}
	}

}
