using UnityEngine;

namespace GameFundamentals
{
	public class DontDestroyOnLoad : MonoBehaviour {

		/// <summary>
		/// The call is qualified with GameObject because this class has the same name as
		/// Object.DontDestroyOnLoad.
		/// </summary>
		void Start() {
			//don't let this object get destroyed when new level loads
			GameObject.DontDestroyOnLoad (gameObject);
		}
	}

}
