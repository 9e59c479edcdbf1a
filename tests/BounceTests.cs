using UnityEngine;
using Xunit;

/// <summary>Job 14: bounce pads and knocks.</summary>
public class BounceTests
{
    [Fact]
    public void OnCollideSoundSpawnsItsPrefabWhereABodyTurnsBackIntoACollider()
    {
        World.Start();
        Physics2D.gravity = Vector2.zero;
        var sound = World.Add<OnCollideSound>("body");
        var body = sound.gameObject.AddComponent<Rigidbody2D>();
        sound.gameObject.AddComponent<CircleCollider2D>();
        sound.collisionSoundPrefab = new GameObject("thud");
        sound.collisionSoundPrefab.transform.position = new Vector3(0, 50, 0);
        body.velocity = new Vector2(20, 0);
        Host.Run(0.5f);

        var wall = World.Add<BoxCollider2D>("wall");
        wall.transform.position = sound.transform.position - new Vector3(1.2f, 0, 0);
        body.velocity = new Vector2(-20, 0);
        Host.Frame(Time.fixedDeltaTime);

        Transform spawned = sound.transform.GetChild(0);
        Assert.Equal("thud(Clone)", spawned.name);
        Assert.Equal(wall.transform.position.x + 0.5f, spawned.position.x, 3);
    }
}
