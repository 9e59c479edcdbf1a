using UnityEngine;
using Xunit;

/// <summary>Bounce pads and knocks.</summary>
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
        // The prefab waits under an inactive parent, so only its clone wakes and plays.
        sound.collisionSoundPrefab = new GameObject("thud");
        sound.collisionSoundPrefab.transform.position = new Vector3(0, 50, 0);
        sound.collisionSoundPrefab.transform.parent = World.Point("Prefabs");
        sound.collisionSoundPrefab.transform.parent.gameObject.SetActive(false);
        sound.collisionSoundPrefab.AddComponent<AudioSource>().clip = new AudioClip { name = "thud", length = 0.3f };
        body.velocity = new Vector2(20, 0);
        Host.Run(0.5f);

        var wall = World.Add<BoxCollider2D>("wall");
        // The wall is placed 1.2 left of the body: the box's half width 0.5 and the circle's
        // default radius 0.5 leave a 0.2 gap, which the test expects one fixed step at -20 to
        // close.
        wall.transform.position = sound.transform.position - new Vector3(1.2f, 0, 0);
        body.velocity = new Vector2(-20, 0);
        Host.Frame(Time.fixedDeltaTime);

        Transform spawned = sound.transform.GetChild(0);
        Assert.Equal("thud(Clone)", spawned.name);
        // The contact point is the wall's point nearest the body's centre, its right face at wall
        // x plus 0.5, so the clone is expected there.
        Assert.Equal(wall.transform.position.x + 0.5f, spawned.position.x, 3);
        // Nothing prints on the collision frame; the clone's source plays when it wakes, and its
        // line appears one frame later at the default volume 1.
        Assert.Empty(World.Lines);
        Host.Frame(Time.fixedDeltaTime);
        Assert.Equal(new[] { "sound thud 1" }, World.Lines);
    }
}

public class KnockTests
{
    [Fact]
    public void ASpeedPadSetsTheSpeedTo14AndRaisesMola()
    {
        World.Start();
        var body = World.Body();
        World.Add<BoxCollider2D>("Pad", 1.2f, 0).tag = "speedUp";
        body.velocity = new Vector2(5, 0);
        var events = World.Events(1 / 60f);
        Host.Run(0.05f);
        // Speed is compared rather than x because this test does not switch gravity off, which can
        // add downward velocity.
        Assert.Equal(14, body.velocity.magnitude, 3);
        Assert.Contains(EventTypes.MOLA, events);
    }

    [Fact]
    public void HitFXSquashesWithAnImpactSoundByForceAndPlaysMetalForUntaggedHits()
    {
        World.Start();
        World.Audio("impact", "metal");
        var fx = World.Add<HitFX>("Bumper");
        fx.gameObject.AddComponent<BoxCollider2D>();
        fx.angleParent = World.Point("BumperScale");
        fx.angleChildren = World.Point("BumperLook");
        fx.angleParent.parent = fx.transform;
        fx.angleChildren.parent = fx.angleParent;
        fx.curves = World.Bounce();
        fx.speed = 2;
        fx.targetTag = "Player";
        fx.relativeToImpactForce = true;
        Host.Run(0.6f);
        var body = World.Body(-1.5f, 0);
        body.velocity = new Vector2(5, 0);
        Host.Run(0.25f);
        Assert.NotEqual(1, fx.angleParent.localScale.x);
        Host.Run(0.5f);
        Assert.Equal(1, fx.angleParent.localScale.x);

        var rock = World.Add<Rigidbody2D>("Rock", 1.5f, 0);
        rock.gameObject.AddComponent<CircleCollider2D>();
        rock.velocity = new Vector2(-10, 0);
        Host.Run(0.1f);
        // The rock has no tag, so it is not the Player target; both the force-scaled impact sound
        // and the metal sound for untagged hits are expected.
        World.Printed("sound impact 0.56", "sound metal 0.29");
    }
}
