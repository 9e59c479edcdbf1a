/*
 * Checks AudioManager.PLAY and AudioVolume through printed sound lines and source state: effect
 * volume times the saved FXvolume, reuse of busy sources, and slider-driven volumes.
 */
using UnityEngine;
using Xunit;

/// <summary>Volume settings and the sound pool.</summary>
public class AudioTests
{
    [Fact]
    public void PlayFindsTheClipByIdAtTheFxVolumeAndFollowsTheCaller()
    {
        World.Start();
        PlayerPrefs.SetFloat("FXvolume", 0.5f);
        World.Audio("mola", "music");
        var caller = World.Point("caller", 3, 4);
        Host.Frame(1 / 60f);

        // The printed volume 0.25 is FXvolume 0.5 times the 0.5 passed here; the caller then
        // moves, and after one frame the source must sit at the caller's new position.
        AudioSource source = AudioManager.PLAY(caller, "mola", 0.5f);
        caller.position = new Vector3(5, 6, 0);
        Host.Frame(1 / 60f);

        World.Printed("sound mola 0.25");
        Assert.True(source.isPlaying);
        Assert.Equal(new Vector3(5, 6, 0), source.transform.position);
    }

    [Fact]
    public void WhenAllSourcesAreBusyABusyNonLoopingOneIsTaken()
    {
        World.Start();
        World.Audio("mola", "music");
        var caller = World.Point("caller");
        Host.Frame(1 / 60f);
        // The test's name treats these twelve plays as filling every source, so the next call must
        // reuse one of the eleven non-looping ones, never the looping music.
        for (int i = 0; i < 11; i++) AudioManager.PLAY(caller, "mola", 1);
        AudioSource music = AudioManager.PLAY(caller, "music", 1);
        music.loop = true;

        AudioSource taken = AudioManager.PLAY(caller, "mola", 1);

        Assert.NotSame(music, taken);
        Assert.Equal("music", music.clip.name);
    }

    [Fact]
    public void SlidersStartAtTheSavedVolumesAndSetThePlayingSourcesOfTheirType()
    {
        World.Start();
        World.Audio("mola", "music");
        var volume = World.Add<AudioVolume>("AudioVolume");
        volume.music = World.Add<UISlider>("MusicSlider");
        volume.Fx = World.Add<UISlider>("FxSlider");
        volume.music.onChange.Add(new EventDelegate(volume.OnSliderChangeMusic));
        volume.Fx.onChange.Add(new EventDelegate(volume.OnSliderChangeSound));
        var caller = World.Point("caller");
        Host.Frame(1 / 60f);
        Assert.Equal(0.3f, volume.music.value);
        Assert.Equal(1f, volume.Fx.value);
        AudioSource music = AudioManager.PLAY(caller, "music", 1), fx = AudioManager.PLAY(caller, "mola", 0.5f);

        volume.music.value = 0.6f;

        // Only music-type sources follow the music slider: the effect source keeps 0.5, which is
        // the effects slider's 1 times the 0.5 it was played with.
        Assert.Equal(0.6f, music.volume);
        Assert.Equal(0.5f, fx.volume);
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("musicVolume"));
    }
}
