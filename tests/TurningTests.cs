/*
 * Checks that dragging around the screen centre turns the camera and gravity, and that a fast spin
 * raises events. Angle gives a transform's roll in degrees from its up vector: 0 when up is world
 * up, positive counterclockwise.
 */
using UnityEngine;
using Xunit;

/// <summary>Turning the world.</summary>
public class TurningTests
{
    static float Angle(Transform t) => (float)(System.Math.Atan2(-t.up.x, t.up.y) * 180 / System.Math.PI);

    [Fact]
    public void DraggingAroundTheCentreTurnsTheCameraAndGravityAndTheSpinDiesOut()
    {
        World.Load("Level1");
        Host.Run(0.1f);
        Transform camera = Scenes.Camera.transform;
        // The press starts 300 px right of the centre (512, 384), and the moves sweep about 300 px
        // round it before release.
        Input.Press(812, 384);
        Host.Run(0.05f);
        Input.Move(774, 534);
        Host.Run(0.05f);
        Input.Move(662, 644);
        Host.Run(0.05f);
        Input.Release();
        Host.Run(0.05f);
        float released = Angle(camera);
        Assert.NotEqual(0, released);

        Host.Run(0.5f);
        float spun = Angle(camera);
        Assert.NotEqual(released, spun);
        Host.Run(3);
        float settled = Angle(camera);
        Host.Run(1);
        Assert.Equal(settled, Angle(camera), 1);
        // Once settled, gravity is expected at 15 along the camera's down.
        Vector2 down = -camera.up * 15;
        Assert.Equal(down.x, Physics2D.gravity.x, 3);
        Assert.Equal(down.y, Physics2D.gravity.y, 3);
    }

    [Fact]
    public void FastSpinRaisesVeryFastOrAngryWithTheSpikesAndNothingWhilePaused()
    {
        World.Start();
        var body = World.Add<Rigidbody2D>("Plump");
        ExplodePlump.PLUMP = body.transform;
        World.Add<Camera>("Camera").gameObject.AddComponent<CamControl>();
        var events = World.Events(1 / 60f);

        // An angular velocity of 100 must raise VERY_FAST, and with spikes on, ANGRY. After PAUSE
        // no further event may be raised.
        body.angularVelocity = 100;
        Host.Run(0.1f);
        Assert.Contains(EventTypes.VERY_FAST, events);
        GameGUI.GAME_EVENT(EventTypes.POWERUP_ESPINHOS);
        Host.Run(0.1f);
        Assert.Contains(EventTypes.ANGRY, events);
        GameGUI.GAME_EVENT(EventTypes.PAUSE);
        int raised = events.Count;
        Host.Run(0.1f);
        Assert.Equal(raised, events.Count);
    }
}
