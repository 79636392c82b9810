using UnityEngine;
using System.IO;
using System;
using System.Collections;
using System.Collections.Generic;

namespace GameFundamentals
{

    public class MediaCamera : MonoBehaviour {
		
		[SerializeField]
		private bool flash;
		
		/// <summary>
		/// This is built lazily on the first OnGUI that needs it.
		/// </summary>
		private Texture2D flashImage;		//background image for GUI flash
		
		[SerializeField]
		private string filename = "Screenshot";	//filename prefix for saved screenshot
	    
	    /// <summary>
	    /// The screenshot resolution is multiplied by this, e.g. 2 on 1920x1080 saves 3840x2160.
	    /// </summary>
	    [Range(1,5), SerializeField]
	    private int superSize = 1;

		private bool flashScreenshots = true;  //if TakePicture Flashes the screen
		
		[SerializeField]
		private int captureFramerate = 30;		//used for recordMovie
		
		[SerializeField]
		private bool recordMovie = false;		//saves a screenshot every frame

		[SerializeField]
		private KeyCode snapshotKey = KeyCode.Space;	//key to press to save snapshots

		private int id = 0;				//snapshot id number
		
		private float flashOpacity = 0;	//opacity of flash, 1 = opaque
		
		private bool drawGUI = false;	//whether or not take picture is called to flash screen

		void Start() {
			//recording movie frames uses a fixed capture framerate
			if( recordMovie ) {
				//no flashing while recording frames
				flash = false;
				// Game time advances by exactly 1/30 per frame whatever the real speed, so every
				// saved frame is evenly spaced.
				Time.captureFramerate = captureFramerate;
			}
		}
		
		//returns current time in string format
		string GetNameFormatted() {
			// Parts are not zero padded, e.g. 9:05:03.007 gives "9-5-3-7". Two shots within the
			// same millisecond build the same path, and the second is skipped.
			return System.DateTime.Now.Hour + "-" + System.DateTime.Now.Minute + "-" +
                System.DateTime.Now.Second + "-" + System.DateTime.Now.Millisecond;
		}
		
		//optional flash of picture taken
		void OnGUI() {
		
			//flashscreenshot might be turned off or mobile optimized
			if( flashScreenshots == false || drawGUI == false ) return;
		
			//texture created programtically here. No need to assign a texture
			if( flashImage == null ) { 
				flashImage = new Texture2D( 1, 1, TextureFormat.ARGB32, false );
				flashImage.SetPixel( 1, 1, Color.white );
				flashImage.Apply();
			}
			
			//flash a screenshot white blank
			GUI.depth = -100;
			GUI.color = new Color( 1, 1, 1, flashOpacity );
			GUI.DrawTexture( new Rect( 0,0, Screen.width, Screen.height), flashImage );

		}
		
		//flashes the screen white and fades it out
		IEnumerator PerformFlashOpacity() {

   			//wait one frame then start flashing
            yield return null;

			// The one-frame wait keeps the white overlay from being drawn in the frame being
			// captured.
			drawGUI = true;
			
			//flash the screen and gradually fade
			flashOpacity = 1;

			while( flashOpacity > 0 ) {
				
				// Opacity drops 2 per second, so the fade from 1 takes 0.5 seconds. It can end
				// slightly below 0.
				flashOpacity -= Time.deltaTime * 2; // cover 1.0f in 0.5 seconds
				
				//one tick of the while loop per frame
				yield return null;
			}
			
			// OnGUI stops drawing once the fade ends.
			drawGUI = false;
			
		}

        void Update() {
			
			/*records screenshot as png on the Desktop with
			time-based file naming*/

			//take pictures constantly too capture every frame to disk
			if( recordMovie ){

				TakePicture();
				
			} else if( Input.GetKeyDown( snapshotKey ) ) {
			
			/* for regular screenshots, it's nice to know you took a picture
				key press beeps and flashes white*/
				TakePicture();
			
				//CamerAudioEffect plays on possible camera object
				if( audio ) audio.Play();
			}
		}
		
		//saves a png file to the Desktop
		public void TakePicture()
		{

			//create path string from filename, name, and .png extension
			string path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
				+ "/" + filename + " " + GetNameFormatted() + ".png";

			//if the same snapshot exists, don't save it again
			if( File.Exists( path ) ) return;
			
			//save unique PNG to Desktop folder
			Application.CaptureScreenshot(path, superSize);
			
			id++;
		
			//start flash ONLY if currently not recording movie frames
			if( flash ) {
				// Start clears flash when recordMovie is set, so frames saved every Update never
				// start a fade.
				StartCoroutine( PerformFlashOpacity() );
				
				//CamerAudioEffect plays on possible camera object
				if( audio ) audio.Play();
			}

		}
	}
}
