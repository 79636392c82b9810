using UnityEngine;

namespace GameFundamentals
{
	//component ensures there is a Camera attached as these settings only effect
	// what the camera renders
	[RequireComponent(typeof( Camera ) )]
	public class CustomRenderSettings : MonoBehaviour {
		//serialize lets us see the private variable in the Editor
		[SerializeField]
		private bool fog = false;			//fog is off by default
		
		[SerializeField]
		private FogMode fogMode = FogMode.Linear;	//fog mode
		
		[SerializeField]
		private Color fogColor = Color.blue;			//color of fog
		
		[SerializeField]
		private float fogDensity = 0.1f;				//thickness of fog
		
		[SerializeField]
		private float fogStartDistance = 10;			//where LINEAR fog begins
		
		[SerializeField]
		private float fogEndDistance = 50;				//where LINEAR fog ends
		
		[SerializeField]
		private Color ambientLight = new Color( 0.2f, 0.2f, 0.2f, 1 );
			//very low light by default

		[SerializeField]
		private float haloStrength = 0.2f;				//used for Halo rendering
		
		[SerializeField]
		private float flareStrength = 0.2f;				//used for Lens Flares
		
		//store temporary settings to replace them after rendering is complete
		private bool sFog = false;
		/// <summary>
		/// These hold the scene-wide values only between OnPreCull and OnPostRender of this camera.
		/// </summary>
		private FogMode sFogMode;
		private Color sFogColor;
		private float sFogDensity;
		private float sFogStartDistance;
		private float sFogEndDistance;
		private Color sAmbientLight;
		private float sHaloStrength;
		private float sFlareStrength;
		
		//Unity has a great "filmstrip" of camera render calls you can use here:
		//http://docs.unity3d.com/Documentation/ScriptReference/MonoBehaviour.OnPreCull.html
		//some other events are also listed here
		
		void Start() {
		}
		
		// setup the render settings when in "using" mode
		void OnPreCull() {

			// Unity sends OnPreCull and OnPostRender only to scripts on the camera's GameObject,
			// which is why a Camera is required.
			if (enabled == false) return;
			
			//store defaults first
			sFog = RenderSettings.fog;
			// RenderSettings are global, so the current values are saved before being overwritten.
			// Reversing these two blocks would restore this camera's own settings instead of the
			// scene's.
			sFogMode = RenderSettings.fogMode;
			sFogColor = RenderSettings.fogColor;
			sFogDensity = RenderSettings.fogDensity;
			sFogStartDistance = RenderSettings.fogStartDistance;
			sFogEndDistance = RenderSettings.fogEndDistance;
			sAmbientLight = RenderSettings.ambientLight;
			sHaloStrength = RenderSettings.haloStrength;
			sFlareStrength = RenderSettings.flareStrength;
			
			//set render settings to this object's properties
			RenderSettings.fog = fog;
			RenderSettings.fogMode = fogMode;
			RenderSettings.fogColor = fogColor;
			RenderSettings.fogDensity = fogDensity;
			RenderSettings.fogStartDistance = fogStartDistance;
			RenderSettings.fogEndDistance = fogEndDistance;
			RenderSettings.ambientLight = ambientLight;
			RenderSettings.haloStrength = haloStrength;
			RenderSettings.flareStrength = flareStrength;
		}
		
		// restore all the old settings
		private void OnPostRender() {
			
			if (enabled == false) return;
			
			// After this, other cameras rendering later in the frame see the scene values again
			// rather than this object's fog and light.
			RenderSettings.fog = sFog;
			RenderSettings.fogMode = sFogMode;
			RenderSettings.fogColor = sFogColor;
			RenderSettings.fogDensity = sFogDensity;
			RenderSettings.fogStartDistance = sFogStartDistance;
			RenderSettings.fogEndDistance = sFogEndDistance;
			RenderSettings.ambientLight = sAmbientLight;
			RenderSettings.haloStrength = sHaloStrength;
			RenderSettings.flareStrength = sFlareStrength;			
		}

	}

}
