/*
 * Checks hazards against the player body built by World.Body. The spike and laser triggers raise
 * HIT, the laser switches on a timer, and the enemy loops a path. World.Trigger tags each trigger
 * with its own name, and World.Events collects only the events raised after its first run.
 */
using UnityEngine;
using Xunit;

/// <summary>Spikes, lasers and enemies.</summary>
public class HazardTests
{
    [Fact]
    public void ASpikeHitsAndALaserSwitchesWithItsLightBarsShrinkingAndGrowing()
    {
        World.Start();
        var body = World.Body();
        World.Trigger<BoxCollider2D>("espinho", 3, 0);
        var laser = World.Add<Laser>("Laser");
        laser.laser = laser.gameObject.AddComponent<Renderer>();
        laser.sensor = World.Trigger<BoxCollider2D>("laser", 6, 0);
        laser.durationON = laser.durationOFF = 1;
        laser.luz1 = new GameObject("Light1").transform;
        laser.luz2 = new GameObject("Light2").transform;
        laser.state = true;
        // Events first runs 0.05 s, so 0.5 s has passed at the first check. With durationON 1 the
        // first light bar is expected half-way, at scale 0.5.
        var events = World.Events(0.05f);

        Host.Run(0.45f);
        Assert.Equal(0.5f, laser.luz1.localScale.x, 1);
        // At 1.1 s the laser is expected off, renderer and sensor both, with the second bar near
        // 0.1.
        Host.Run(0.6f);
        Assert.False(laser.laser.enabled || laser.sensor.enabled);
        Assert.Equal(0.1f, laser.luz2.localScale.x, 1);
        Host.Run(1);
        Assert.True(laser.laser.enabled && laser.sensor.enabled);

        body.transform.position = new Vector3(3, 0, 0);
        Host.Run(0.05f);
        Assert.Contains(EventTypes.HIT, events);
    }

    [Fact]
    public void WhileInvincibleSpikesAreIgnoredButALaserStillHits()
    {
        World.Start();
        var body = World.Body();
        World.Trigger<CircleCollider2D>("powerUpEspinhos", 0, 0);
        World.Trigger<BoxCollider2D>("espinho", 3, 0);
        World.Trigger<BoxCollider2D>("laser", 6, 0);
        var events = World.Events(0.05f);
        // The powerUpEspinhos trigger on the body's start point is expected to let the spike at x
        // 3 pass without HIT, while the laser at x 6 still hits.
        body.transform.position = new Vector3(3, 0, 0);
        Host.Run(0.1f);
        Assert.DoesNotContain(EventTypes.HIT, events);
        body.transform.position = new Vector3(6, 0, 0);
        Host.Run(0.1f);
        Assert.Contains(EventTypes.HIT, events);
    }

    [Fact]
    public void AnEnemyLoopsItsPathBesideItHoldsWhilePausedAndStopsOnItsEvent()
    {
        World.Start();
        var enemy = World.Add<EnemyMovement>("Enemy");
        enemy.path = new[] { World.Point("A"), World.Point("B", 4), World.Point("C", 4, 4) };
        enemy.speed = 1;
        enemy.scale = 0.5f;
        // With startTime π/2 and scale 0.5, the check measures distance from the line y = x as |x
        // − y| / √2 and expects 0.5.
        enemy.startTime = Mathf.PI / 2;
        enemy.closeEvent = EventTypes.STOP_TIMER;
        Host.Run(1.05f);
        Vector3 at = enemy.transform.position;
        Assert.Equal(0.5f, System.Math.Abs(at.x - at.y) / System.Math.Sqrt(2), 1);

        // While TIMER_PAUSED is set, the enemy must stay within 0.01 of where it was. After
        // STOP_TIMER it must stay put again.
        GameGUI.TIMER_PAUSED = true;
        Host.Run(0.5f);
        Assert.True((at - enemy.transform.position).magnitude < 0.01f);
        GameGUI.TIMER_PAUSED = false;
        Host.Run(0.5f);
        Assert.NotEqual(at, enemy.transform.position);
        GameGUI.GAME_EVENT(EventTypes.STOP_TIMER);
        at = enemy.transform.position;
        Host.Run(0.5f);
        Assert.True((at - enemy.transform.position).magnitude < 0.01f);
    }
}
