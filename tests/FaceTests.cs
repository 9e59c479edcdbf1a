/*
 * Checks that the face manager picks eye and mouth frames by event priority, and that the tongue
 * mesh shows only while its animation plays. Frames builds a UV sheet of 4 columns and 2 rows on a
 * new object with a Renderer.
 */
using UnityEngine;
using Xunit;

/// <summary>Faces and the tongue.</summary>
public class FaceTests
{
    static UVframe Frames(string name)
    {
        var frames = World.Add<UVframe>(name);
        frames.gameObject.AddComponent<Renderer>();
        // With 4 columns and 2 rows each frame is 0.25 wide and 0.5 high. So eye frame 6 is
        // expected at offset (0.5, 0.5), and mouth frame 3 at (0.75, 0).
        frames.nColunas = 4;
        frames.nLinhas = 2;
        return frames;
    }

    [Fact]
    public void AFaceHoldsAgainstALowerPriorityAndGivesWayToAHigherOne()
    {
        World.Start();
        var manager = World.Add<FaceManager>("Face");
        manager.eye = Frames("Eye");
        manager.mouth = Frames("Mouth");
        manager.faces = new[]
        {
            new Face { name = "idle" },
            new Face { name = "happy", eye = 6, mouth = 1, duration = 1, eventType = EventTypes.COME, priority = 1 },
            new Face { name = "angry", eye = 2, mouth = 3, duration = 1, eventType = EventTypes.ANGRY, priority = 2 },
        };
        Host.Frame(1 / 60f);

        GameGUI.GAME_EVENT(EventTypes.COME);
        Host.Run(2 / 60f);
        Assert.Equal(new Vector2(0.5f, 0.5f), manager.eye.renderer.sharedMaterial.mainTextureOffset);
        // ANGRY, at priority 2, replaces the happy face. The COME raised straight after, at
        // priority 1, is expected not to take it back.
        GameGUI.GAME_EVENT(EventTypes.ANGRY);
        GameGUI.GAME_EVENT(EventTypes.COME);
        Host.Run(2 / 60f);
        Assert.Equal(2, manager.eye.id);
        Assert.Equal(new Vector2(0.75f, 0), manager.mouth.renderer.sharedMaterial.mainTextureOffset);
        // Once the angry face's one-second duration has passed, the eye is expected back at frame
        // 0.
        Host.Run(1.1f);
        Assert.Equal(0, manager.eye.id);
    }

    [Fact]
    public void TheTongueShowsOnlyWhileItsAnimationPlays()
    {
        World.Start();
        var tongue = World.Add<AnimationEvent>("Tongue");
        tongue.mesh = World.Add<Renderer>("TongueMesh");
        tongue.anim = tongue.gameObject.AddComponent<Animation>();
        tongue.anim.AddClip(new AnimationClip { length = 0.5f }, "idle");
        tongue.trigger = EventTypes.MORDE;
        Host.Frame(1 / 60f);
        Assert.False(tongue.mesh.enabled);

        GameGUI.GAME_EVENT(EventTypes.MORDE);
        Host.Frame(1 / 60f);
        Assert.True(tongue.mesh.enabled && AnimationEvent.LINGUA_VISIVEL);
        Host.Run(0.5f);
        Assert.False(tongue.mesh.enabled || AnimationEvent.LINGUA_VISIVEL);
    }
}
