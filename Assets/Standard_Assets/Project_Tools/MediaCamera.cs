/*
 * Saves PNG screenshots to the desktop, named from filename plus the time of day, once per press
 * of the snapshot key or every frame in movie mode. In movie mode Start sets
 * Time.captureFramerate, so game time moves one fixed step per frame whatever the real time, and
 * it turns flash off. With flash on, TakePicture starts a coroutine that OnGUI uses to draw a
 * full-screen white texture, fading from opaque to clear.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;


/// A component inside of a Camera that takes screenshots.
/// Pressing the snapshot key will save a .png file at the location.
/// Optionally records a movie sequence and flickers the screen after a snapshot.

public class MediaCamera : MonoBehaviour
{
    [SerializeField]
    private string filename = "Screenshot";
    [SerializeField] [Range(1, 5)]
    private int superSize = 1;
    [SerializeField]
    private bool recordMovie;
    [SerializeField]
    private int captureFramerate = 30;
    [SerializeField]
    private KeyCode snapshotKey = KeyCode.Space;
    [SerializeField]
    private bool flash;
    private int id;
    private bool flashScreenshots = true;
    private float flashOpacity = 0.0f;
    private Texture2D flashImage;
    private bool drawGUI;


    void Start()
    {
        if (recordMovie)
        {
            flash = false;
            Time.captureFramerate = captureFramerate;
        }
    }

    /// <summary>
    /// The name holds no date, for example 14-5-9-42. A capture whose path already exists is
    /// skipped in TakePicture.
    /// </summary>
    string GetNameFormatted()
    {
        // name = "filename" + "Hour-Minute-Second-Mili"
        return DateTime.Now.Hour + "-" + DateTime.Now.Minute + "-" + DateTime.Now.Second + "-" + DateTime.Now.Millisecond;
    }

    void OnGUI()
    {
        if (!flashScreenshots || !drawGUI) return;
        if (!flashImage)
        {
            // The white texture is built once, on the first frame a flash is drawn.
            flashImage = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            flashImage.SetPixel(1, 1, Color.white);
            flashImage.Apply();
        }
        // A negative depth draws the flash above other GUI.
        GUI.depth = -100;
        GUI.color = new Color(1.0f, 1.0f, 1.0f, flashOpacity);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), flashImage);
    }

    IEnumerator PerformFlashOpacity()
    {
        // wait a frame to prevent screen record flicker of the flash
        yield return null;
        drawGUI = true;
        flashOpacity = 1.0f;
        while (flashOpacity > 0.0f)
        {
            // Fading at 2 per second makes the flash last about half a second, roughly 30 frames
            // at 60 fps.
            flashOpacity -= Time.deltaTime * 2f;
            yield return null;
        }
        drawGUI = false;
    }


    void Update()
    {
        if (recordMovie)
        {
            TakePicture();
        }
        else if (Input.GetKeyDown(snapshotKey))
        {
            TakePicture();
            if (audio) audio.Play();
        }
    }

    public void TakePicture()
    {
        var loc = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "/" + filename + " " + GetNameFormatted() + ".png";
        if (File.Exists(loc)) return;
        // superSize, from 1 to 5, multiplies the capture's resolution.
        Application.CaptureScreenshot(loc, superSize);
        ++id;
        if (flash)
        {
            StartCoroutine(PerformFlashOpacity());
            if (audio) audio.Play();
        }
    }
}
