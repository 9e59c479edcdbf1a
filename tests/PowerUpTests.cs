/*
 * Checks power-ups that a pair of events switches on and off: a bubble that limits the body's
 * speed, a magnet field, and a Mini that rescales the body. Also checks a magnet trigger that
 * draws in candies. The bubble test registers the explode clip through World.Audio so that its
 * sound line can be found.
 */
using UnityEngine;
using Xunit;

/// <summary>Power-ups.</summary>
public class PowerUpTests
{
    [Fact]
    public void TheBubbleCapsTheSpeedToOneOnEachAxisAndPopsWithItsSound()
    {
        World.Start();
        World.Audio("explode");
        var body = World.Body();
        var bolha = body.gameObject.AddComponent<Bolha>();
        bolha.plumpBody = body;
        bolha.bolhaRenderer = World.Add<Renderer>("Bubble");
        bolha.bubbleExplode = World.Add<ParticleEmitter>("BubbleParticles");
        bolha.eventTrigger = EventTypes.BOLHA;
        bolha.eventClose = EventTypes.BOLHA_OFF;
        Host.Frame(1 / 60f);

        GameGUI.GAME_EVENT(EventTypes.BOLHA);
        // The velocity (3, −0.5) is set after BOLHA. With the bubble on, x is expected capped at
        // 1, while −0.5, already within the cap, is left alone.
        body.velocity = new Vector2(3, -0.5f);
        Host.Run(0.05f);
        Assert.True(bolha.bolhaRenderer.enabled);
        Assert.Equal(1, body.velocity.x);
        Assert.Equal(-0.5f, body.velocity.y);

        GameGUI.GAME_EVENT(EventTypes.BOLHA_OFF);
        // After BOLHA_OFF the speed is no longer capped, one burst particle is emitted, and the
        // explode sound is printed.
        body.velocity = new Vector2(3, 0);
        Host.Run(0.05f);
        Assert.False(bolha.bolhaRenderer.enabled);
        Assert.Equal(1, bolha.bubbleExplode.particleCount);
        Assert.Equal(3, body.velocity.x);
        World.Printed("sound explode 1");
    }

    [Fact]
    public void TheMagnetAndMiniSwitchOnAndOffWithTheirEvents()
    {
        World.Start();
        var magnet = World.Add<Magnet>("Magnet");
        magnet.campo = new GameObject("Field");
        magnet.particulas = World.Add<ParticleEmitter>("MagnetParticles");
        magnet.eventTrigger = EventTypes.POWERUP_MAGNET;
        magnet.eventClose = EventTypes.POWERUP_MAGNET_OFF;
        var mini = World.Add<Mini>("Plump");
        mini.trail = mini.gameObject.AddComponent<TrailRenderer>();
        mini.eventTrigger = EventTypes.POWERUP_MINI;
        mini.eventClose = EventTypes.POWERUP_MINI_OFF;
        Host.Frame(1 / 60f);

        GameGUI.GAME_EVENT(EventTypes.POWERUP_MAGNET);
        GameGUI.GAME_EVENT(EventTypes.POWERUP_MINI);
        Assert.True(magnet.campo.activeSelf && magnet.particulas.emit);
        // When on, the Mini object is expected at scale 0.7 with trail width 0.3. When off, it is
        // expected at 1.4 and 0.7.
        Assert.Equal(new Vector3(0.7f, 0.7f, 0.7f), mini.transform.localScale);
        Assert.Equal(0.3f, mini.trail.startWidth);

        GameGUI.GAME_EVENT(EventTypes.POWERUP_MAGNET_OFF);
        GameGUI.GAME_EVENT(EventTypes.POWERUP_MINI_OFF);
        Assert.False(magnet.campo.activeSelf || magnet.particulas.emit);
        Assert.Equal(new Vector3(1.4f, 1.4f, 1.4f), mini.transform.localScale);
        Assert.Equal(0.7f, mini.trail.startWidth);
    }

    [Fact]
    public void AMagnetFieldPullsOnlyTheCandiesThatCount()
    {
        World.Start();
        // Builds a candy trigger at x with its particles and a Wave. It bites with the given event
        // and speeds up along a linear 0-to-1 curve.
        Candy Sweet(EventTypes bite, float x)
        {
            var candy = World.Trigger<CircleCollider2D>("Candy", x, 0).gameObject.AddComponent<Candy>();
            World.Add<ParticleEmitter>("CandyParticles").transform.parent = candy.transform;
            candy.gameObject.AddComponent<Wave>();
            candy.eventMorde = bite;
            candy.aceleracao = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
            return candy;
        }
        // Only the candy whose bite event is SUJA_BOCA is expected to move toward the magnet of
        // radius 2 at the origin. The MORDE candy stays at x −2.
        Candy counted = Sweet(EventTypes.SUJA_BOCA, 2), other = Sweet(EventTypes.MORDE, -2);
        World.Trigger<CircleCollider2D>("magnet", 0, 0).radius = 2;
        Host.Run(0.5f);
        Assert.True(counted.transform.position.x < 1.5f);
        Assert.Equal(-2, other.transform.position.x);
    }
}
