using UnityEngine;
using Xunit;

/// <summary>Job 16: objects that act on the events chosen for them.</summary>
public class EventObjectTests
{
    [Fact]
    public void FadeEventFadesToBlackAndBackOverOneOverSpeedEachWay()
    {
        World.Start();
        var fade = World.Add<FadeEvent>("fade");
        fade.fade = fade.gameObject.AddComponent<Renderer>();
        fade.fadeInTrigger = EventTypes.HIT;
        fade.fadeOutTrigger = EventTypes.START;
        fade.fadeSpeed = 2;
        Host.Frame(1 / 60f);

        GameGUI.GAME_EVENT(EventTypes.HIT);
        Host.Run(0.25f);
        Assert.InRange(fade.fade.material.color.a, 0.4f, 0.6f);
        Host.Run(0.25f);
        Assert.Equal(1, fade.fade.material.color.a);

        GameGUI.GAME_EVENT(EventTypes.START);
        Host.Run(0.25f);
        Assert.InRange(fade.fade.material.color.a, 0.4f, 0.6f);
        Assert.True(fade.fade.enabled);
        Host.Run(0.25f);
        Assert.Equal(0, fade.fade.material.color.a);
        Assert.False(fade.fade.enabled);
    }
}
