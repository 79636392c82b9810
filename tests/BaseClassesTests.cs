using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using UnityEngine;

// GameFundamentals (part 003), and the classes of the same name that Standard_Assets (part 004) has
public class BaseClassesTests : Scene
{
    [Theory, InlineData(typeof(GameFundamentals.AudioGroup)), InlineData(typeof(AudioGroup))]
    public void AudioGroup_clamps_a_group_volume_and_has_none_for_a_group_never_seen(Type type)
    {
        Static(type, "SetGroupVolume", "Loud", 3f);
        Assert.Equal(1f, Static(type, "GetGroupVolume", "Loud"));
        Assert.Equal(0f, Static(type, "GetGroupVolume", "Never seen"));
    }

    [Theory, InlineData(typeof(GameFundamentals.AudioGroup)), InlineData(typeof(AudioGroup))]
    public void AudioGroup_plays_a_clip_at_a_point_until_the_clip_ends(Type type)
    {
        var clip = AudioClip.Create("Boom", 22050, 1, 44100, false);
        Static(type, "SetGroupVolume", "Shots", 0.5f);
        Static(type, "PlayClipAtPoint", clip, new Vector3(1, 2, 3), "Shots", 0.6f);
        var shot = GameObject.Find("One shot audio");
        Engine.Step(0.1f);
        Assert.Equal(new Vector3(1, 2, 3), shot.transform.position);
        Assert.Same(clip, shot.audio.clip);
        Assert.True(shot.audio.isPlaying);
        Assert.Equal(0.3f, shot.audio.volume, 4);
        Engine.Step(0.5f);
        Assert.True(shot == null);

        Static(type, "PlayClipAtPoint", clip, new Vector3(), 0.6f);
        Engine.Step();
        Assert.Equal(0.6f, GameObject.Find("One shot audio").audio.volume, 4);
    }

    [Theory, InlineData(typeof(GameFundamentals.Cannon)), InlineData(typeof(Cannon))]
    public void Cannon_fires_a_copy_of_its_projectile_forward_and_tells_its_object(Type type)
    {
        var ball = new GameObject("Ball", typeof(Rigidbody));
        ball.rigidbody.mass = 2;
        var cannon = Add(type, "projectile", ball);
        var catcher = cannon.gameObject.AddComponent<Catcher>();
        cannon.transform.position = new Vector3(1, 2, 3);
        cannon.transform.Rotate(new Vector3(0, 90, 0));
        Engine.Step();
        ((dynamic)cannon).Fire();
        var shot = (GameObject)catcher.got.Single().Item2;
        Assert.Equal("Ball(Clone)", shot.name);
        Assert.Equal(new Vector3(1, 2, 3), shot.transform.position);
        Assert.Equal(cannon.transform.rotation, shot.transform.rotation);
        Near(new Vector3(5, 0, 0), shot.rigidbody.velocity);
        Assert.Equal(9, ((dynamic)cannon).ammoCount);
    }

    [Theory, InlineData(typeof(GameFundamentals.Cannon)), InlineData(typeof(Cannon))]
    public void Cannon_holds_fire_within_its_rate_without_ammo_or_projectile_and_when_disabled(Type type)
    {
        var ball = new GameObject("Ball");
        var component = (MonoBehaviour)Add(type, "projectile", ball, "_ammoCount", 2, "_fireRate", 0.5f);
        dynamic cannon = component;
        var shots = component.gameObject.AddComponent<Catcher>().got;
        Engine.Step();
        cannon.Fire();
        cannon.Fire();
        Assert.Single(shots);
        Engine.Step(0.5f);
        component.enabled = false;
        cannon.Fire();
        component.enabled = true;
        cannon.projectile = null;
        cannon.Fire();
        Assert.Single(shots);
        cannon.projectile = ball;
        cannon.Fire();
        Engine.Step(0.5f);
        cannon.Fire();
        Assert.Equal(2, shots.Count);

        cannon.power = -1f;
        cannon.ammoCount = -1;
        cannon.fireRate = -1f;
        Assert.Equal((0f, 0, 0f), ((float)cannon.power, (int)cannon.ammoCount, (float)cannon.fireRate));
    }

    class RenderProbe : MonoBehaviour
    {
        public object seen;
        void OnPreCull() => seen = Settings();
    }

    static object Settings() => (RenderSettings.fog, RenderSettings.fogMode, RenderSettings.fogColor, RenderSettings.fogDensity,
        RenderSettings.fogStartDistance, RenderSettings.fogEndDistance, RenderSettings.ambientLight, RenderSettings.haloStrength,
        RenderSettings.flareStrength);

    [Theory, InlineData(typeof(GameFundamentals.CustomRenderSettings)), InlineData(typeof(CustomRenderSettings))]
    public void CustomRenderSettings_hold_while_its_camera_renders_and_the_scene_s_come_back_after(Type type)
    {
        RenderSettings.fogMode = FogMode.Exponential;
        RenderSettings.fogColor = RenderSettings.ambientLight = Color.white;
        RenderSettings.fogDensity = RenderSettings.fogStartDistance = RenderSettings.fogEndDistance = 1;
        RenderSettings.haloStrength = RenderSettings.flareStrength = 1;
        var scene = Settings();
        var custom = (Behaviour)Add(type, "fog", true, "fogColor", new Color(1, 0, 0, 1), "fogDensity", 0.3f, "fogStartDistance", 5f,
            "fogEndDistance", 20f, "ambientLight", new Color(0, 1, 0, 1), "haloStrength", 0.4f, "flareStrength", 0.6f);
        var probe = custom.gameObject.AddComponent<RenderProbe>();
        Engine.Step();
        Assert.Equal((true, FogMode.Linear, new Color(1, 0, 0, 1), 0.3f, 5f, 20f, new Color(0, 1, 0, 1), 0.4f, 0.6f), probe.seen);
        Assert.Equal(scene, Settings());

        custom.enabled = false;
        Engine.Step();
        Assert.Equal(scene, probe.seen);
    }

    [Theory, InlineData(typeof(GameFundamentals.DontDestroyOnLoad)), InlineData(typeof(DontDestroyOnLoad))]
    public void DontDestroyOnLoad_keeps_its_object_through_a_level_load(Type type)
    {
        var kept = Add(type).gameObject;
        var other = new GameObject("Other");
        Engine.Step();
        Application.LoadLevel("Level 2");
        Assert.True(kept);
        Assert.True(other == null);
    }

    [Theory, InlineData(typeof(GameFundamentals.GameFreeze)), InlineData(typeof(GameFreeze))]
    public void GameFreeze_stops_time_and_audio_while_enabled(Type type)
    {
        Time.timeScale = 0.5f;
        var freeze = (Behaviour)Add(type, "pauseAudio", true);
        Engine.Step(1);
        Assert.Equal((0f, 0f, true), (Time.timeScale, Time.time, AudioListener.pause));
        freeze.enabled = false;
        Assert.Equal((0.5f, false), (Time.timeScale, AudioListener.pause));

        Add(type);
        Assert.False(AudioListener.pause);
    }

    // the Desktop of a new home folder
    static string Desktop()
    {
        var home = Directory.CreateTempSubdirectory().FullName;
        Environment.SetEnvironmentVariable("HOME", home);
        return Directory.CreateDirectory(home + "/Desktop").FullName;
    }

    [Theory, InlineData(typeof(GameFundamentals.MediaCamera)), InlineData(typeof(MediaCamera))]
    public void MediaCamera_saves_a_snapshot_on_its_key_and_flashes_for_half_a_second(Type type)
    {
        var desktop = Desktop();
        Screen.SetResolution(64, 48, false);
        var media = Add(type, "flash", true, "superSize", 2, "filename", "Shot");
        media.gameObject.AddComponent<AudioSource>();
        Input.Press(KeyCode.Space);
        Engine.Step(0.1f);
        var png = Directory.GetFiles(desktop).Single();
        Assert.Matches(@"/Shot \d+-\d+-\d+-\d+\.png$", png);
        var header = File.ReadAllBytes(png);
        Assert.Equal((128, 96), (BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(20))));
        Assert.True(media.audio.isPlaying);

        Engine.Step(0.1f);
        var (position, image, color) = GUI.drawn.Single();
        Assert.Equal(new Rect(0, 0, 64, 48), position);
        Assert.Equal(Color.white, ((Texture2D)image).GetPixel(0, 0));
        Assert.Equal(0.8f, color.a, 4);
        for (int i = 0; i < 4; i++) Engine.Step(0.1f);
        Assert.True(GUI.drawn.All(drawn => drawn.color.a < 0.001f));
        Engine.Step(0.1f);
        Engine.Step(0.1f);
        Assert.Empty(GUI.drawn);
    }

    [Theory, InlineData(typeof(GameFundamentals.MediaCamera)), InlineData(typeof(MediaCamera))]
    public void MediaCamera_records_every_frame_at_its_capture_framerate_and_never_flashes(Type type)
    {
        var desktop = Desktop();
        Screen.SetResolution(8, 8, false);
        Add(type, "recordMovie", true, "captureFramerate", 10, "flash", true);
        for (int i = 0; i < 3; i++)
        {
            Engine.Step();
            System.Threading.Thread.Sleep(5);
        }
        Assert.Equal(0.1f, Time.deltaTime, 4);
        Assert.Equal(3, Directory.GetFiles(desktop).Length);
        Assert.Empty(GUI.drawn);
    }

    [Theory, InlineData(typeof(GameFundamentals.MediaCamera)), InlineData(typeof(MediaCamera))]
    public void MediaCamera_never_saves_over_an_existing_file(Type type)
    {
        var desktop = Desktop();
        for (var t = DateTime.Now; t < DateTime.Now.AddSeconds(2); t = t.AddMilliseconds(1))
            File.WriteAllText($"{desktop}/Shot {t.Hour}-{t.Minute}-{t.Second}-{t.Millisecond}.png", "");
        var media = Add(type, "flash", true, "filename", "Shot");
        media.gameObject.AddComponent<AudioSource>();
        ((dynamic)media).TakePicture();
        Assert.All(Directory.GetFiles(desktop), png => Assert.Equal(0, new FileInfo(png).Length));
        Assert.False(media.audio.isPlaying);
    }

    [Theory]
    [InlineData(GameFundamentals.SceneLoad.TimeMachineMode.LoadLevel, false, false)]
    [InlineData(GameFundamentals.SceneLoad.TimeMachineMode.LoadLevelAdditive, true, false)]
    [InlineData(GameFundamentals.SceneLoad.TimeMachineMode.LoadLevelAsync, false, true)]
    [InlineData(GameFundamentals.SceneLoad.TimeMachineMode.LoadLevelAddititveAsync, true, true)]
    public void SceneLoad_warps_at_start_by_its_mode(GameFundamentals.SceneLoad.TimeMachineMode mode, bool additive, bool async)
    {
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        var other = new GameObject("Other");
        var load = (GameFundamentals.SceneLoad)Add(typeof(GameFundamentals.SceneLoad), "mode", mode,
            "threadPriority", ThreadPriority.High, "levelToLoad", "Level 2", "warpAtStart", true);
        Assert.Equal(0, load.GetProgress());
        Engine.Step();
        Assert.Equal("Level 2", Application.loadedLevelName);
        Assert.Equal(additive, (bool)other);
        Assert.Equal(async ? 1 : 0, load.GetProgress());
        Assert.Equal(async ? ThreadPriority.High : ThreadPriority.Low, Application.backgroundLoadingPriority);
    }

    [Fact]
    public void SceneLoad_warps_only_when_asked_and_enabled()
    {
        Application.loadedLevelName = "Level 1";
        var load = (GameFundamentals.SceneLoad)Add(typeof(GameFundamentals.SceneLoad), "levelToLoad", "Level 2");
        Engine.Step();
        load.enabled = false;
        load.Warp();
        Assert.Equal("Level 1", Application.loadedLevelName);
        load.enabled = true;
        load.Warp();
        Assert.Equal("Level 2", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(typeof(GameFundamentals.TimedObjectDestructor), false)]
    [InlineData(typeof(GameFundamentals.TimedObjectDestructor), true)]
    [InlineData(typeof(TimedObjectDestructor), false)]
    [InlineData(typeof(TimedObjectDestructor), true)]
    public void TimedObjectDestructor_destroys_its_object_after_its_life(Type type, bool detachChildren)
    {
        var doomed = Add(type, "life", 1f, "detachChildren", detachChildren);
        var child = new GameObject("Child");
        child.transform.parent = doomed.transform;
        Engine.Step(0);
        Engine.Step(0.9f);
        Assert.True(doomed.gameObject);
        Engine.Step(0.2f);
        Assert.True(doomed.gameObject == null);
        Assert.Equal(detachChildren, (bool)child);
        Assert.True(child.transform.parent == null);
    }

    class SavedSettings : GameFundamentals.UnitySave
    {
        public int restored, saved;
        protected override void Restore() => restored++;
        protected override void Save() => saved++;
    }

    [Fact]
    public void UnitySave_restores_on_enable_and_saves_on_disable_quit_and_pause()
    {
        var settings = new GameObject("Settings").AddComponent<SavedSettings>();
        Assert.Equal((1, 0), (settings.restored, settings.saved));
        settings.SendMessage("OnApplicationQuit");
        settings.SendMessage("OnApplicationPause", true);
        settings.enabled = false;
        Assert.Equal((1, 3), (settings.restored, settings.saved));
    }
}
