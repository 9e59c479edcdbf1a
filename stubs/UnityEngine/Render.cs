// Stand-in for Unity's camera, rendering, animation and audio components (UnityEngine). There is
// no renderer and no sound device: they hold their state, and text and sound print a line.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>Orthographic: screen pixels map through the camera's position, rotation and size; z is the distance ahead.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float k = orthographicSize / (Screen.height * 0.5f);
            return transform.position + transform.rotation * new Vector3((p.x - Screen.width * 0.5f) * k, (p.y - Screen.height * 0.5f) * k, p.z);
        }
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward);
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
        public Texture mainTexture;
        public Vector2 mainTextureScale = new Vector2(1, 1), mainTextureOffset;
        public Material() { }
        public Material(Material source) : this() { color = source.color; mainTexture = source.mainTexture; mainTextureScale = source.mainTextureScale; mainTextureOffset = source.mainTextureOffset; }
        /// <summary>Only the main texture is held; the property name is not looked at.</summary>
        public void SetTextureScale(string propertyName, Vector2 scale) => mainTextureScale = scale;
        public void SetTextureOffset(string propertyName, Vector2 offset) => mainTextureOffset = offset;
    }

    public class Renderer : Behaviour
    {
        public Material sharedMaterial = new Material();
        bool ownMaterial;
        public Material[] sharedMaterials => new[] { sharedMaterial };
        /// <summary>The first read gives this renderer its own copy of the material.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial) { sharedMaterial = new Material(sharedMaterial); ownMaterial = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; ownMaterial = true; }
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time, startWidth;
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
        public int particleCount;
        public void Emit() => particleCount++;
    }

    public class TextMesh : Component
    {
        string shown;
        public string text
        {
            get => shown;
            set { if (shown != value) Host.Print("text " + name + ": " + value); shown = value; }
        }
    }

    public class Mesh : Object
    {
        public Vector2[] uv;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        bool ownMesh;
        /// <summary>The first read gives this filter its own copy of the mesh, uv array included.</summary>
        public Mesh mesh
        {
            get
            {
                if (!ownMesh) { sharedMesh = new Mesh { uv = (Vector2[])sharedMesh.uv?.Clone() }; ownMesh = true; }
                return sharedMesh;
            }
            set { sharedMesh = value; ownMesh = true; }
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    /// <summary>Play(name) plays for that clip's length.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        AnimationClip playing;
        float start;
        public void AddClip(AnimationClip clip, string newName) => clips[newName] = clip;
        public bool Play(string animation)
        {
            start = Time.time;
            return clips.TryGetValue(animation, out playing);
        }
        public void Stop() => playing = null;
        public bool isPlaying => playing != null && Time.time - start < playing.length;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public enum AudioRolloffMode { Logarithmic, Linear }

    /// <summary>No sound device: Play, and a playOnAwake source with a clip when it wakes, print "sound CLIP VOLUME"; it plays for the clip's length over pitch, or until Stop while loop is on.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, playOnAwake = true;
        public AudioRolloffMode rolloffMode;
        bool playing;
        float start;
        public void Play()
        {
            playing = true;
            start = Time.time;
            Host.Print("sound " + clip?.name + " " + Host.Number(volume));
        }
        public void Stop() => playing = false;
        public bool isPlaying => playing && clip != null && (loop || Time.time - start < clip.length / pitch);

        /// <summary>The host calls this when the object is first active in a scene, a clone's too: plays once if playOnAwake and a clip are set.</summary>
        internal void Awake()
        {
            if (!awake && playOnAwake && enabled && clip != null) Play();
            awake = true;
        }
    }
}
