using UnityEngine;

// SolviNia/Scripts (part 001) and Scripts (part 002)
public class ScriptsTests : Scene
{
    [Fact]
    public void UnitySaveORR_restores_both_volumes_on_awake_and_saves_them_every_frame()
    {
        // Starting away from 1 shows that the 1 read back is the default, not a leftover.
        AudioListener.volume = MusicSource.volume = 0.5f;
        new GameObject("Defaults", typeof(UnitySaveORR));
        Assert.Equal((1f, 1f), (AudioListener.volume, MusicSource.volume));
        // Once saved values exist, a new instance restores them instead of the defaults.
        PlayerPrefs.SetFloat("sound volume", 0.3f);
        PlayerPrefs.SetFloat("music volume", 0.6f);
        new GameObject("Saved", typeof(UnitySaveORR));
        Assert.Equal((0.3f, 0.6f), (AudioListener.volume, MusicSource.volume));
        AudioListener.volume = 0.2f;
        MusicSource.volume = 0.1f;
        // One frame's update writes the current volumes back.
        Engine.Step();
        // The fallback is 0, so a key that was never written fails the check.
        Assert.Equal((0.2f, 0.1f), (PlayerPrefs.GetFloat("sound volume", 0), PlayerPrefs.GetFloat("music volume", 0)));
    }

    [Fact]
    public void UnitySave_restores_the_sound_volume_on_awake_and_saves_it_every_frame()
    {
        // Starting at 0.5 shows that the 1 read back is the default.
        AudioListener.volume = 0.5f;
        new GameObject("Defaults", typeof(UnitySave));
        Assert.Equal(1f, AudioListener.volume);
        PlayerPrefs.SetFloat("sound volume", 0.3f);
        new GameObject("Saved", typeof(UnitySave));
        Assert.Equal(0.3f, AudioListener.volume);
        AudioListener.volume = 0.2f;
        // One frame's update saves the current volume.
        Engine.Step();
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("sound volume", 0));
    }
}
