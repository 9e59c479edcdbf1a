using UnityEngine;
using Xunit;

public class AudioTests
{
    [Fact]
    public void PlayFindsTheClipByIdAndFollowsTheCaller()
    {
        var printed = World.Start();
        World.Audio("mola", "music");
        var caller = new GameObject("caller").transform;
        caller.position = new Vector3(3, 4, 0);
        Host.Frame(1 / 60f);

        AudioSource source = AudioManager.PLAY(caller, "mola", 0.5f);
        caller.position = new Vector3(5, 6, 0);
        Host.Frame(1 / 60f);

        Assert.Equal("mola", source.clip.name);
        Assert.True(source.isPlaying);
        Assert.Contains("sound mola 0.5", printed.ToString());
        Assert.Equal(new Vector3(5, 6, 0), source.transform.position);
    }
}
