/*
 * Checks scenery scripts: wave and cloud motion, objects turned against the camera, UV tiles,
 * outlined text, screen-fitted windows, a theme swap and a wind gust from a swipe. Each test
 * builds its objects, runs a short time, then reads transforms, meshes and printed lines.
 */
using UnityEngine;
using Xunit;

/// <summary>Scenery and wind.</summary>
public class SceneryTests
{
    [Fact]
    public void SceneryMovesAndStaysUprightAgainstTheCamera()
    {
        World.Start();
        var wave = World.Add<Wave>("Wave");
        wave.dir = Vector3.up;
        wave.speed = 2;
        wave.scale = 1;
        var angle = World.Add<WaveAngle>("WaveAngle");
        angle.eixo = Vector3.forward;
        angle.speed = 2;
        angle.scale = 30;
        // The cloud starts at x 0.695 and is expected near −0.7 after 0.5 s.
        var cloud = World.Add<Cloud>("Cloud", 0.695f, 0);
        var camera = World.Point("Camera");
        camera.rotation = Quaternion.Euler(0, 0, 90);
        World.Add<Up>("Up").cam = camera;
        // After 0.5 s at speed 2 the wave's phase is 1. With scale 1 along up, its height is
        // expected to be sin(1) ≈ 0.841.
        Host.Run(0.5f);
        Assert.Equal(Mathf.Sin(1), wave.transform.position.y, 2);
        Assert.NotEqual(Quaternion.identity, angle.transform.rotation);
        Assert.Equal(-0.7f, cloud.transform.position.x, 2);
        // Up must turn its forward axis opposite to the camera's up, so the two sum to nearly
        // zero.
        Assert.True((World.Find("Up").transform.forward + camera.up).magnitude < 1e-3f);
    }

    [Fact]
    public void SceneryFitsTheScreenAndTakesItsTilesTextsThemeAndCamera()
    {
        World.Start();
        Screen.width = 1366;
        var quad = new Mesh { uv = new[] { new Vector2(0, 0), new Vector2(1, 1) } };
        var tiles = new UVtile[2];
        for (int i = 0; i < 2; i++)
        {
            tiles[i] = World.Add<UVtile>("Tile" + i);
            tiles[i].gameObject.AddComponent<MeshFilter>().sharedMesh = quad;
            tiles[i].nTiles = 4;
            // With 4 tiles each covers a quarter of v. Tile 0 maps v 0–1 to 0–0.25, and tile 2
            // maps it to 0.5–0.75.
            tiles[i].tile = 2 * i;
        }
        var text = World.Add<TextMesh>("Score");
        World.Add<TextMesh>("Outline").transform.parent = text.transform;
        text.transform.GetChild(0).gameObject.AddComponent<Contorno>();
        World.Add<IpadWin>("Window", 3, 2);
        World.Add<UIaspectCorrection>("Corner", 100, 0);
        var theme = World.Add<MudaTema>("Theme");
        theme.cenario = new Material();
        theme.particula = new Material();
        theme.textura = new Texture();
        theme.worldMaterial = new PhysicsMaterial2D();
        theme.friction = 0.4f;
        var viewport = World.Add<ViewportManager>("View");
        Camera camera = viewport.gameObject.AddComponent<Camera>();
        text.text = "12";
        Host.Run(2 / 60f);

        Assert.Equal(new[] { new Vector2(0, 0), new Vector2(1, 0.25f) }, tiles[0].GetComponent<MeshFilter>().mesh.uv);
        Assert.Equal(new[] { new Vector2(0, 0.5f), new Vector2(1, 0.75f) }, tiles[1].GetComponent<MeshFilter>().mesh.uv);
        // The shared quad must keep its uv, so each tile is expected to edit its own copy of the
        // mesh.
        Assert.Equal(new[] { new Vector2(0, 0), new Vector2(1, 1) }, quad.uv);
        Assert.Equal("12", text.transform.GetChild(0).GetComponent<TextMesh>().text);
        Assert.Equal(Vector3.zero, World.Find("Window").transform.position);
        Assert.Equal(0.8f, World.Find("Window").transform.localScale.x);
        // On a 1366×768 screen the aspect 1.7786 exceeds 1.3333 by 0.4453. Times 0.9 plus 1 gives
        // 1.4008, so the corner at x 100 is expected near 140.08.
        Assert.Equal(100 * (1 + (1366 / 768f - 1.3333f) * 0.9f), World.Find("Corner").transform.position.x, 2);
        Assert.Same(theme.textura, theme.cenario.mainTexture);
        Assert.Equal(0.4f, theme.worldMaterial.friction);
        Assert.Same(camera, viewport.CAM);
    }

    [Fact]
    public void ASwipeBlowsACappedGustOnThePandaWithAWhooshAndTheFpsLabelCountsFrames()
    {
        World.Start();
        var camera = World.Add<Camera>("Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        var panda = World.Add<Rigidbody>("Panda");
        panda.velocity = new Vector3(12, 0, 0);
        var wind = World.Add<Wind>("Wind");
        wind.cam = camera;
        wind.panda = panda.transform;
        wind.text = World.Add<TextMesh>("Fps");
        wind.windParticle = new GameObject("Gust");
        wind.sons = new[] { new AudioClip { name = "whoosh", length = 1 } };
        wind.tocador = new[] { World.Add<AudioSource>("Whoosh") };
        Host.Frame(1 / 60f);

        // A swipe from x 500 to 540 is expected to raise the panda's x velocity from 12 only to
        // 14. It should also spawn one Gust clone and play a whoosh.
        Input.Press(500, 384);
        Host.Frame(1 / 60f);
        Input.Move(540, 384);
        Host.Frame(1 / 60f);
        Input.Release();
        Host.Run(1);
        Assert.Equal(new Vector3(14, 0, 0), panda.velocity);
        Assert.Equal(1, World.Found("Gust(Clone)"));
        Assert.Contains(World.Lines, l => l.StartsWith("sound whoosh "));
        // After about a second of 1/60 s frames, the FPS label is expected to start with 6.
        Assert.Contains(World.Lines, l => l.StartsWith("text Fps: FPS: 6"));
    }
}
