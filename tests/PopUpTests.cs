/*
 * Checks a pop-up window that scales in on its open event and out on its close event. Also checks
 * a tapped button that bounces, raises its event and plays its pop sound. Both tests run one frame
 * after setup, then watch GAME_EVENT through a handler that keeps only the last event raised.
 */
using UnityEngine;
using Xunit;

/// <summary>Pop-up windows and tapped buttons.</summary>
public class PopUpTests
{
    [Fact]
    public void AWindowGrowsInOnItsEventAndShrinksOutThenRaisesTheFollowUp()
    {
        World.Start();
        var window = World.Add<WinManager>("Window");
        window.transform.localScale = new Vector3(2, 2, 2);
        World.Point("Close").parent = window.transform;
        window.eventTypeOpen = EventTypes.HELP;
        // Each EventGroup pairs a close event with the event the window raises once closed: here
        // HELP_CLOSED leads to PAUSE_CLOSED.
        window.eventTypeClose = new[] { new EventGroup { eventTypeClose = EventTypes.HELP_CLOSED, eventTypeWhenClose = EventTypes.PAUSE_CLOSED } };
        Host.Frame(1 / 60f);
        Assert.False(window.gameObject.activeSelf);

        GameGUI.GAME_EVENT(EventTypes.HELP);
        Host.Run(0.2f);
        Assert.InRange(window.transform.localScale.x, 0.5f, 1.5f);
        Host.Run(1);
        // The window grows back to its set scale of 2, with its child Close active.
        Assert.Equal(2, window.transform.localScale.x, 1);
        Assert.True(window.transform.GetChild(0).gameObject.activeSelf);

        var follow = EventTypes.NONE;
        GameGUI.GAME_EVENT += e => follow = e;
        GameGUI.GAME_EVENT(EventTypes.HELP_CLOSED);
        Host.Run(0.5f);
        Assert.False(window.gameObject.activeSelf);
        Assert.Equal(EventTypes.PAUSE_CLOSED, follow);
    }

    [Fact]
    public void ATappedButtonBouncesThenRaisesItsEventAndShowsOrHidesOnItsEvents()
    {
        World.Start();
        var camera = World.Add<Camera>("Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        var button = World.Add<HitFXray>("Button");
        button.gameObject.AddComponent<BoxCollider>();
        button.angleParent = World.Point("ButtonScale");
        button.angleParent.parent = button.transform;
        button.angleChildren = World.Add<Renderer>("ButtonLook").transform;
        button.angleChildren.parent = button.angleParent;
        button.canoMask = 1;
        button.cam = camera;
        button.curves = World.Bounce();
        button.speed = 2;
        button.audioPop = button.gameObject.AddComponent<AudioSource>();
        button.audioPop.clip = new AudioClip { name = "pop", length = 0.2f };
        button.audioPop.playOnAwake = false;
        button.guiState = EventTypes.PAUSE;
        button.eventTypeOpen = EventTypes.PAUSE_CLOSED;
        button.eventTypeClose = EventTypes.END_LEVEL;
        Host.Frame(1 / 60f);
        var raised = EventTypes.NONE;
        GameGUI.GAME_EVENT += e => raised = e;

        // The camera at z −10 faces the button at the origin. So a tap at the centre of the
        // 1024×768 screen that World.Start sets is expected to reach the BoxCollider.
        Input.Press(512, 384);
        Host.Frame(1 / 60f);
        Input.Release();
        Host.Run(0.2f);
        Assert.NotEqual(1, button.angleParent.localScale.x);
        Host.Run(0.4f);
        // PAUSE, the button's guiState, is expected only after the bounce, 0.6 s in, along with
        // exactly one pop sound.
        Assert.Equal(EventTypes.PAUSE, raised);
        Assert.Equal(1, World.Count("sound pop 1"));

        GameGUI.GAME_EVENT(EventTypes.END_LEVEL);
        Assert.False(button.gameObject.activeSelf || button.angleChildren.renderer.enabled);
        GameGUI.GAME_EVENT(EventTypes.PAUSE_CLOSED);
        Assert.True(button.gameObject.activeSelf && button.angleChildren.renderer.enabled);

        // On OSXEditor a press alone, with no release, is expected to trigger the button again and
        // play a second pop.
        Application.platform = RuntimePlatform.OSXEditor;
        Input.Press(512, 384);
        Host.Run(1);
        Assert.Equal(2, World.Count("sound pop 1"));
    }
}
