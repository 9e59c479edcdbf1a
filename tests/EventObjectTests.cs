/*
 * Checks that scene objects react to game events raised through the shared GameGUI.GAME_EVENT
 * delegate, each on the event types set in its fields. Each test resets the world with World.Start
 * and builds its objects with World.Add. It then runs one frame before raising any event, and
 * advances time with Host.Run before reading renderers, transforms and the listener list.
 */
using UnityEngine;
using Xunit;

/// <summary>Objects that act on the events chosen for them.</summary>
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
        // A fadeSpeed of 2 gives half a second per fade. After 0.25 s the alpha is expected near
        // 0.5. After 0.5 s it reaches 1 on HIT, or 0 on START, with the renderer then switched
        // off.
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

    [Fact]
    public void EachObjectActsOnTheEventChosenForIt()
    {
        World.Start();
        var alpha = World.Add<AlphaEvent>("Alpha");
        alpha.fade = alpha.gameObject.AddComponent<Renderer>();
        alpha.fadeInTrigger = EventTypes.COME;
        alpha.fadeSpeed = 2;
        var bounce = World.Add<HitFXevent>("Bounce");
        bounce.curves = World.Bounce();
        bounce.speed = 2;
        bounce.eventTrigger = EventTypes.COME;
        bounce.endEvent = EventTypes.FADE_COMPLETED;
        var slide = World.Add<TranslateEvent>("Slide", 1, 0);
        slide.deslocation = new Vector3(0, 5, 0);
        slide.eventTrigger = EventTypes.COME;
        var away = World.Add<TranslateEvent>("Away");
        away.eventTrigger = EventTypes.COME;
        away.autoDestroy = true;
        var toggle = World.Add<AtivatorEvent>("Toggle");
        toggle.eventOn = EventTypes.COME;
        toggle.eventOff = EventTypes.HIT;
        var gone = World.Add<DestroyEvent>("Gone");
        gone.destroyEvent = EventTypes.COME;
        var physics = World.Add<ChangePhysicsEvent>("Physics");
        physics.worldMaterial = new PhysicsMaterial2D();
        physics.friction = 0.2f;
        physics.eventTrigger = EventTypes.COME;
        Host.Frame(1 / 60f);
        // The toggle is deactivated after its first frame, so COME below has to turn it back on.
        toggle.gameObject.SetActive(false);
        var ended = false;
        // The handler is added after every object is set up, and it only records whether
        // FADE_COMPLETED, the bounce's endEvent, is raised at all.
        GameGUI.GAME_EVENT += e => ended |= e == EventTypes.FADE_COMPLETED;

        GameGUI.GAME_EVENT(EventTypes.COME);
        Host.Frame(1 / 60f);
        Assert.True(alpha.fade.enabled && toggle.gameObject.activeSelf);
        // The object DestroyEvent watches is expected gone as soon as COME has been handled for
        // one frame.
        Assert.True(gone == null);
        Assert.Equal(0.2f, physics.worldMaterial.friction);
        Assert.Equal(1, alpha.transform.localScale.x);
        Host.Run(0.25f);
        Assert.InRange(slide.transform.position.y, 1, 4);
        Assert.NotEqual(1, bounce.transform.localScale.x);

        // After 0.95 s in all, the slide is expected back at its start point (1, 0, 0). The
        // autoDestroy translator and the destroyed object are expected gone and off the listener
        // list. The bounce should be back at scale 1, and the alpha object shrunk to 0 with its
        // renderer off.
        Host.Run(0.7f);
        Assert.Equal(new Vector3(1, 0, 0), slide.transform.position);
        Assert.True(away == null);
        Assert.DoesNotContain(away, World.Listeners);
        Assert.DoesNotContain(gone, World.Listeners);
        Assert.Equal(1, bounce.transform.localScale.x);
        Assert.True(ended);
        Assert.Equal(0, alpha.transform.localScale.x);
        Assert.False(alpha.fade.enabled);
        GameGUI.GAME_EVENT(EventTypes.HIT);
        Assert.False(toggle.gameObject.activeSelf);
    }
}
