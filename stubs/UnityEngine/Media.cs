// Stands in for the Unity engine: audio, cameras, render settings, textures, GUI, particles, animation and physics.
// Nothing is heard, drawn or simulated: each keeps what the scripts give it, for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool playOnAwake = true, ignoreListenerVolume;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only sets isPlaying, which then stays true; in Unity a source stops playing when its
        /// clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

    public static class RenderSettings
    {
        public static bool fog;
        public static FogMode fogMode = FogMode.ExponentialSquared;
        public static Color fogColor, ambientLight;
        public static float fogDensity, fogStartDistance, fogEndDistance, haloStrength, flareStrength;
    }

    public class Texture : Object { }

    public enum TextureFormat { ARGB32 = 5 }

    public class Texture2D : Texture
    {
        private readonly int width, height;
        private readonly Color[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        // coordinates repeat, as in the engine's default wrap mode
        private int Index(int x, int y) => (y % height + height) % height * width + (x % width + width) % width;

        public void SetPixel(int x, int y, Color color) => pixels[Index(x, y)] = color;
        public Color GetPixel(int x, int y) => pixels[Index(x, y)];
        public void Apply() { }
    }

    public static class GUI
    {
        public static int depth;
        public static Color color = Color.white;

        // the renderer is not rebuilt: what this frame's OnGUI drew, for the host to read
        public static readonly List<(Rect position, Texture image, Color color)> drawn = new List<(Rect, Texture, Color)>();

        public static void DrawTexture(Rect position, Texture image) => drawn.Add((position, image, color));
    }

    public class ParticleSystem : Component
    {
        public int particleCount { get; private set; }

        public void Emit(int count) => particleCount += count;
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        private readonly List<Keyframe> list = new List<Keyframe>();

        public Keyframe[] keys => list.ToArray();

        /// <summary>
        /// Keys stay in the order added, and a second key at the same time is kept; Unity sorts
        /// keys by time and returns -1 for a key at a time already taken.
        /// </summary>
        public int AddKey(Keyframe key)
        {
            list.Add(key);
            return list.Count - 1;
        }
    }

    public class AnimationClip : Object
    {
        // host side: the curves given to SetCurve, by property name
        public readonly Dictionary<string, AnimationCurve> curves = new Dictionary<string, AnimationCurve>();

        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) => curves[propertyName] = curve;
    }

    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        private string playing;

        public bool isPlaying => playing != null;

        public void AddClip(AnimationClip clip, string newName) => clips[newName] = clip;
        public AnimationClip GetClip(string name) => clips.GetValueOrDefault(name);
        public bool IsPlaying(string name) => playing == name;

        /// <summary>
        /// Always returns true; Unity plays the default clip and returns false when there is none.
        /// </summary>
        public bool Play() => Play("");

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }
    }

    public enum ForceMode { Impulse = 1 }

    // no physics simulation: a body keeps what it is given
    public class Rigidbody : Component
    {
        public float mass = 1, drag;
        public Vector3 velocity;

        /// <summary>
        /// The mode is ignored: each call adds force divided by mass to velocity at once, which
        /// Unity does only for Impulse.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;
    }

    public class Collider : Component { }

    public class WheelCollider : Collider { }

    public struct ContactPoint
    {
        public Vector3 point;
        public Collider thisCollider;
    }

    // built by the host, which sends it as the physics engine would
    public class Collision
    {
        public ContactPoint[] contacts = new ContactPoint[0];
        public Vector3 relativeVelocity;
        public Rigidbody rigidbody;
    }
}
