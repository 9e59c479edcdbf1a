// Stand-in for the Unity player (Host, not Unity API) and for Application, Screen, Time, Input
// and PlayerPrefs. Host registers scenes and runs frames in the order Unity runs them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroys = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int pending = -1;
        static float fixedTime;

        /// <summary>Registers a scene in build order; build creates its objects as the scene holds them.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Forgets every scene and object and sets time, input and physics back, as a fresh player start.</summary>
        public static void Reset()
        {
            Unload();
            destroys.Clear(); scenes.Clear();
            pending = -1;
            Time.time = fixedTime = 0;
            Input.Release(); Input.EndFrame();
        }

        /// <summary>Every object of the scene goes, with its Invokes and overlaps.</summary>
        static void Unload()
        {
            foreach (GameObject go in objects.ToArray()) Destroyed(go);
            objects.Clear(); invokes.Clear(); Physics2D.Reset();
        }

        public static void Print(string line) => Console.WriteLine(line);
        internal static string Number(float v) => v.ToString("0.##", CultureInfo.InvariantCulture);

        internal static void Load(int index, string name)
        {
            if (index < 0 || index >= scenes.Count) Print("no scene " + name);
            else pending = index;
        }
        internal static int IndexOf(string name) => scenes.FindIndex(s => s.name == name);

        /// <summary>Runs the given seconds in frames of 1/60 s.</summary>
        public static void Run(float seconds)
        {
            // Frames are always 1/60 s, unlike a Unity player whose frame times vary; the count is
            // rounded, so Run(0.1) gives 6 frames and Run(0.005) none.
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Frame(1 / 60f);
        }

        public static void Frame(float deltaTime)
        {
            if (pending >= 0)
            {
                Unload();
                Application.loadedLevel = pending;
                Application.loadedLevelName = scenes[pending].name;
                pending = -1;
                Print("scene " + Application.loadedLevelName);
                scenes[Application.loadedLevel].build();
            }
            // Repeats until a pass finds no unwoken script, so scripts added during an Awake wake
            // in the same frame.
            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour m in Scripts(false))
                    if (!m.awake) { m.awake = again = true; Call(m, "Awake", null); }
            }
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy) foreach (AudioSource s in go.components.OfType<AudioSource>()) s.Awake();
            foreach (MonoBehaviour m in Scripts(false))
                if (m.awake && !m.started && m.enabled) { m.started = true; Call(m, "Start", null); }

            Time.time += deltaTime;
            for (fixedTime += deltaTime; fixedTime >= Time.fixedDeltaTime - 1e-5f; fixedTime -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
                Physics2D.Step();
            }
            Time.deltaTime = deltaTime;
            Each("Update");
            var due = invokes.Where(i => i.time <= Time.time).ToList();
            invokes.RemoveAll(due.Contains);
            foreach (var (target, method, _) in due) if (target != null) Call(target, method, null);
            Each("LateUpdate");
            foreach (GameObject go in destroys) Remove(go.transform);
            destroys.Clear();
            Input.EndFrame();
        }

        /// <summary>OnDestroy runs once for each script of the object that has woken.</summary>
        static void Destroyed(GameObject go)
        {
            if (go.destroyed) return;
            foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>()) if (m.awake) Call(m, "OnDestroy", null);
            go.destroyed = true;
        }

        static void Remove(Transform t)
        {
            Destroyed(t.gameObject);
            objects.Remove(t.gameObject);
            t.parent?.children.Remove(t);
            foreach (Transform child in t.children.ToArray()) Remove(child);
        }

        static IEnumerable<MonoBehaviour> Scripts(bool started)
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour m && !go.destroyed && go.activeInHierarchy && (!started || m.started && m.enabled)) yield return m;
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour m in Scripts(true)) Call(m, method, null);
        }

        internal static void Call(MonoBehaviour m, string name, object arg)
        {
            var key = (m.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo mi))
                methods[key] = mi = m.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // With DoNotWrapExceptions an exception from a script goes straight out of Frame and
            // ends the run, unlike Unity, which logs it and keeps playing; a type without the
            // method is skipped.
            mi?.Invoke(m, BindingFlags.DoNotWrapExceptions, null, mi.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }
    }

    public enum RuntimePlatform { OSXEditor, IPhonePlayer }

    public static class Application
    {
        public static int loadedLevel;
        public static string loadedLevelName = "";
        public static int targetFrameRate;
        /// <summary>
        /// Fixed at IPhonePlayer whatever the machine, where Unity reports the platform it runs on.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.IPhonePlayer;

        /// <summary>The level loads at the start of the next frame.</summary>
        public static void LoadLevel(string name) => Host.Load(Host.IndexOf(name), name);
        public static void LoadLevel(int index) => Host.Load(index, "#" + index);

        /// <summary>No renderer: writes a blank PNG of the screen's size.</summary>
        public static void CaptureScreenshot(string filename)
        {
            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
                z.Write(new byte[(Screen.width * 3 + 1) * Screen.height]);
            using (FileStream f = File.Create(filename))
            {
                f.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
                Chunk(f, "IHDR", BigEndian(Screen.width).Concat(BigEndian(Screen.height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
                Chunk(f, "IDAT", pixels.ToArray());
                Chunk(f, "IEND", new byte[0]);
            }
            Host.Print("screenshot " + filename);
        }
        static byte[] BigEndian(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        static void Chunk(Stream f, string type, byte[] data)
        {
            byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            f.Write(BigEndian(data.Length));
            f.Write(body);
            f.Write(BigEndian((int)~crc));
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1024 × 768 screen, where Unity reports the real one.
        /// </summary>
        public static int width = 1024, height = 768;
    }

    public static class Time
    {
        public static float time, deltaTime, fixedDeltaTime = 0.02f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }
    public enum KeyCode { V }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>No device: one pointer is touch 0 and mouse button 0. Press, Move, Release and PressKey are the host's.</summary>
    public static class Input
    {
        static TouchPhase? touch;
        static Vector2 pointer;
        static KeyCode? key;

        public static void Press(float x, float y) { pointer = new Vector2(x, y); touch = TouchPhase.Began; }
        public static void Move(float x, float y) { pointer = new Vector2(x, y); if (touch != TouchPhase.Began) touch = TouchPhase.Moved; }
        public static void Release() { if (touch != null) touch = TouchPhase.Ended; }
        public static void PressKey(KeyCode k) => key = k;
        internal static void EndFrame()
        {
            touch = touch == TouchPhase.Ended ? null : touch == null ? null : TouchPhase.Stationary;
            key = null;
        }

        public static Vector3 mousePosition => pointer;
        public static bool GetMouseButton(int button) => button == 0 && touch != null && touch != TouchPhase.Ended;
        public static bool GetMouseButtonDown(int button) => button == 0 && touch == TouchPhase.Began;
        public static bool GetKeyDown(KeyCode k) => key == k;
        public static int touchCount => touch == null ? 0 : 1;
        public static Touch GetTouch(int index) => new Touch { position = pointer, phase = touch.Value };
    }

    /// <summary>Kept in PlayerPrefs.txt in the working directory, written on each Set.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, string> saved;
        static Dictionary<string, string> Saved
        {
            get
            {
                if (saved == null)
                {
                    saved = new Dictionary<string, string>();
                    if (File.Exists(file))
                        foreach (string line in File.ReadAllLines(file)) saved[line.Split('\t')[0]] = line.Split('\t')[1];
                }
                return saved;
            }
        }
        static void Save(string key, string value)
        {
            Saved[key] = value;
            File.WriteAllLines(file, Saved.Select(kv => kv.Key + "\t" + kv.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            Saved.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) =>
            Saved.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        public static void SetInt(string key, int value) => Save(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Save(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static void DeleteAll()
        {
            Saved.Clear();
            File.Delete(file);
        }
    }
}
