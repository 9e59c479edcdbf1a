/*
 * Builds the menu and level scenes in code for the host to play. Register pairs each scene name
 * with a builder, and the host calls that builder when the scene loads, after it has removed the
 * previous scene's objects. The builders make objects with Obj and Add, set the scripts' public
 * fields, and keep the camera, the body, the GUI and the volume sliders in static fields that the
 * driver reads between waits. Both level names share the one Level builder, so Level1 and Level2
 * get the same layout.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The scenes "Menu", "Level1" and "Level2", built in code from the real scripts with their fields
/// set as the inspector would. The host's part only: the scripts do the rest.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Set by MakeCamera in each scene; the driver turns its up vector into the printed screen
    /// angle.
    /// </summary>
    public static Camera Camera;
    /// <summary>
    /// The level's body transform; Menu sets it to null, which the driver prints as a dash.
    /// </summary>
    public static Transform Body;
    /// <summary>
    /// The level's GameGUI, whose button methods the driver calls by name; Menu sets it to null.
    /// </summary>
    public static GameGUI Gui;
    /// <summary>
    /// Set only by Menu; the driver's slide lines write slider values through it.
    /// </summary>
    public static AudioVolume Volume;
    /// <summary>
    /// Layer given to the menu pipes; 1 &lt;&lt; 8 gives the mask 256, which holds just that layer.
    /// </summary>
    const int canoLayer = 8;

    /// <summary>
    /// Scenes are indexed in the order added, so LoadLevel by number sees Menu as 0, Level1 as 1
    /// and Level2 as 2.
    /// </summary>
    public static void Register()
    {
        Host.AddScene("Menu", Menu);
        Host.AddScene("Level1", Level);
        Host.AddScene("Level2", Level);
    }

    /// <summary>Prints each game event of the scene.</summary>
    class EventPrinter : MonoBehaviour
    {
        void Awake()
        {
            // Events equal to NONE are not printed.
            GameGUI.GAME_EVENT += e => { if (e != EventTypes.NONE) Host.Print("event " + e); };
        }
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are taken relative to the parent; an
    /// object built inactive has its scripts left unwoken by the host until it becomes active.
    /// </summary>
    static GameObject Obj(string name, float x, float y, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, float x = 0, float y = 0, Transform parent = null) where T : Component, new() =>
        Obj(name, x, y, parent).AddComponent<T>();

    /// <summary>
    /// One curve that rises from 0 to amount at 0.4 and falls back to 0 at 1, on the axes (1, -1,
    /// 0); Squash(0.3f) peaks at 0.3.
    /// </summary>
    static HitCurve[] Squash(float amount) => new[]
    {
        new HitCurve { curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.4f, amount), new Keyframe(1, 0)), eixos = new Vector3(1, -1, 0) }
    };

    /// <summary>
    /// playOnAwake is false, so the clip sounds only when a script plays it.
    /// </summary>
    static AudioSource Sound(GameObject go, string clip, float length)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip, length = length };
        source.playOnAwake = false;
        return source;
    }

    /// <summary>
    /// The camera sits ten units back from the z = 0 plane on which every object here is built.
    /// </summary>
    static Camera MakeCamera()
    {
        Camera = Add<Camera>("Camera", 0, 0);
        Camera.transform.position = new Vector3(0, 0, -10);
        return Camera;
    }

    public static void Menu()
    {
        Add<EventPrinter>("Events");
        var camera = MakeCamera();
        Body = null;
        Gui = null;
        // The menu's AudioManager gets an empty clip list.
        Add<AudioManager>("AudioManager").audioClips = new AudioManagerClip[0];

        var fadeMenu = Add<FadeMenu>("FadeMenu");
        // The fade renderer lives on the FadeMenu's own object.
        fadeMenu.fade = fadeMenu.gameObject.AddComponent<Renderer>();
        fadeMenu.musicBKG = Sound(fadeMenu.gameObject, "menu", 60);
        fadeMenu.speed = 1;

        Volume = Add<AudioVolume>("AudioVolume");
        Volume.music = Add<UISlider>("MusicSlider");
        Volume.Fx = Add<UISlider>("FxSlider");
        // Each slider runs its AudioVolume handler whenever its value changes, which is how the
        // driver's slide lines take effect.
        Volume.music.onChange.Add(new EventDelegate(Volume.OnSliderChangeMusic));
        Volume.Fx.onChange.Add(new EventDelegate(Volume.OnSliderChangeSound));

        // The level-number text sits three units above the pipes.
        var number = Obj("LevelNumber", 0, 3);
        number.AddComponent<TextMesh>();
        number.AddComponent<LevelMenu>();
        // One pipe a level, two units apart from the centre: Level1 at x = -2, Level2 at x = 2.
        string[] levels = { "Level1", "Level2" };
        for (int i = 0; i < levels.Length; i++)
        {
            var pipe = Add<HitFXraySelectLevel>("Pipe" + levels[i], -2 + 4 * i, 0);
            pipe.gameObject.layer = canoLayer;
            pipe.gameObject.AddComponent<BoxCollider>();
            // The mask holds only the bit of canoLayer, the layer each pipe was just put on.
            pipe.canoMask = 1 << canoLayer;
            pipe.cam = camera;
            pipe.levelName = levels[i];
            pipe.speed = 2;
            pipe.curves = Squash(0.3f);
            pipe.audioPop = Sound(pipe.gameObject, "pop", 0.3f);
        }
    }

    /// <summary>AudioManager's clips by id: "music" is the music, the others are effects.</summary>
    public static AudioManagerClip[] Clips(params string[] ids) => ids.Select(id => new AudioManagerClip
    {
        id = id, clip = new AudioClip { name = id, length = id == "music" ? 60 : 0.5f }, audioType = id == "music" ? AudioType.Music : AudioType.FX
    }).ToArray();

    /// <summary>
    /// Through Clips, "music" becomes a 60 s music clip and each other id a 0.5 s effect.
    /// </summary>
    static readonly string[] clipIds = { "music", "mola", "mordida", "cano", "coins", "star", "explode", "impact", "metal" };

    public static void Level()
    {
        Add<EventPrinter>("Events");
        var audio = Add<AudioManager>("AudioManager");
        audio.audioClips = Clips(clipIds);

        // The body waits, kinematic, in the start pipe at the origin; the pipe points up and right.
        var body = Obj("Plump", 0, 0);
        Body = body.transform;
        body.tag = "Player";
        body.AddComponent<Rigidbody2D>().isKinematic = true;
        body.AddComponent<CircleCollider2D>();
        var look = body.AddComponent<Renderer>();
        var coletor = body.AddComponent<Coletor>();
        // Both particle emitters are children of the body, so their world position follows it.
        coletor.particulasMola = Add<ParticleEmitter>("MolaParticles", 0, 0, Body);
        var explode = body.AddComponent<ExplodePlump>();
        explode.eventTrigger = EventTypes.HIT;
        explode.trail = body.AddComponent<TrailRenderer>();
        explode.particles = Add<ParticleEmitter>("ExplodeParticles", 0, 0, Body);
        explode.targets = new[] { look };
        // The eyes sit 0.2 left and right of the body's centre and 0.2 above it.
        explode.targets3 = new[] { Add<Renderer>("EyeLeft", -0.2f, 0.2f, Body).transform, Add<Renderer>("EyeRight", 0.2f, 0.2f, Body).transform };
        // The pieces' prefabs, kinematic and out of sight.
        explode.targets2 = new[] { "PieceLeft", "PieceRight" }.Select(name =>
        {
            var piece = Obj(name, 0, -100);
            piece.AddComponent<Rigidbody2D>().isKinematic = true;
            piece.AddComponent<Renderer>();
            return piece;
        }).ToArray();

        var start = Add<CanoStart>("CanoStart");
        // A -45° turn about z takes the pipe's up vector from (0, 1) to about (0.71, 0.71), up and
        // right.
        start.transform.rotation = Quaternion.Euler(0, 0, -45);
        start.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
        // StartScale is a child of the pipe and StartPipe a child of StartScale, both at the
        // pipe's position.
        start.angleParent = Obj("StartScale", 0, 0, start.transform).transform;
        start.angleChildren = Obj("StartPipe", 0, 0, start.angleParent).transform;
        start.curves = Squash(0.2f);
        start.speed = 2;
        start.particlePop = start.gameObject.AddComponent<ParticleEmitter>();

        // Two candies on the launch path.
        foreach (Vector2 at in new[] { new Vector2(2.1f, 1.5f), new Vector2(3.5f, 1.8f) })
        {
            var candy = Obj("Candy", at.x, at.y);
            candy.tag = "star";
            Add<ParticleEmitter>("CandyParticles", 0, 0, candy.transform);
            // Each candy gets a trigger circle of radius 0.3 around its centre.
            var trigger = candy.AddComponent<CircleCollider2D>();
            trigger.isTrigger = true;
            trigger.radius = 0.3f;
            var wave = candy.AddComponent<Wave>();
            wave.dir = Vector3.up;
            wave.speed = 3;
            wave.scale = 0.05f;
            var sweet = candy.AddComponent<Candy>();
            sweet.eventMorde = EventTypes.SUJA_BOCA;
            sweet.aceleracao = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        }

        // The exit pipe, under the point where the body stops while the lid opens.
        var end = Add<CanoEnd>("CanoEnd", 8, -3);
        end.angleParent = Obj("EndScale", 0, 0, end.transform).transform;
        end.curves = Squash(0.2f);
        end.speed = 2;
        // CanoFront starts inactive.
        end.canoFront = Obj("CanoFront", 0, 0, end.transform, false);
        // canoFront and canofront get the same object: one the GameObject, the other its
        // transform.
        end.canofront = end.canoFront.transform;
        // The lid, its particles and the plug collider all sit 0.6 above the exit pipe's centre.
        end.tampa = Obj("Tampa", 0, 0.6f, end.transform);
        end.tampa.AddComponent<Rigidbody>().isKinematic = true;
        end.particula1 = Add<ParticleEmitter>("LidParticles", 0, 0.6f, end.transform);
        end.particula2 = Add<ParticleEmitter>("PipeParticles", 0, 0, end.transform);
        end.colliderRolha = Add<BoxCollider2D>("Rolha", 0, 0.6f, end.transform);
        // A 3 by 1 trigger at the exit pipe's centre, tagged "fim".
        var fim = Add<BoxCollider2D>("Fim", 0, 0, end.transform);
        fim.isTrigger = true;
        fim.size = new Vector2(3, 1);
        fim.tag = "fim";

        // Only the level camera gets CamControl, pointed at the exit pipe.
        var control = MakeCamera().gameObject.AddComponent<CamControl>();
        control.canoFim = end.transform;

        Gui = Add<GameGUI>("GUI");
        Gui.fade = Add<UITexture>("Fade");
        Gui.timeLabel = Add<UILabel>("Time");
        Gui.bonustimeLabel = Add<UILabel>("BonusTime");
        Gui.scoreLabel = Add<UILabel>("Score");
        Gui.highscoreLabel = Add<UILabel>("Highscore");
        Gui.gingerbreads = Add<UILabel>("Candies");
        Gui.endLevelWin = Window("EndWindow");
        Gui.star1 = Window("Star1");
        Gui.star2 = Window("Star2");
        Gui.star3 = Window("Star3");
        Gui.starP1 = Add<ParticleEmitter>("Star1Particles");
        Gui.starP2 = Add<ParticleEmitter>("Star2Particles");
        Gui.starP3 = Add<ParticleEmitter>("Star3Particles");
        // The new-highscore marker starts hidden.
        Gui.NEWscore = Obj("New", 0, 0, null, false);
        Gui.rank1 = 60;
        Gui.rank2 = 90;
        Gui.rank3 = 110;

        // The times-up window starts hidden; Timesup holds it.
        Add<Timesup>("Timesup").timesupWin = Obj("TimesupWindow", 0, 0, null, false);
    }

    /// <summary>
    /// An inactive object with a UITweener, used for the end window and the three stars.
    /// </summary>
    static GameObject Window(string name)
    {
        var window = Obj(name, 0, 0, null, false);
        window.AddComponent<UITweener>();
        return window;
    }
}
