using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh player for each test: no scenes, objects or saved prefs, the scripts' statics as at launch.</summary>
static class World
{
    static StringWriter printed;

    /// <summary>Starts with no gravity, so that bodies of a built scene stay where they are put.</summary>
    public static void Start()
    {
        Host.Reset();
        Physics2D.gravity = Vector2.zero;
        Screen.width = 1024;
        Screen.height = 768;
        PlayerPrefs.DeleteAll();
        GameGUI.GAME_EVENT = null;
        GameGUI.LEVEL_STARTED = GameGUI.TIMER_PAUSED = false;
        GameGUI.AUDIO_ON = GameGUI.MUSIC_ON = true;
        GameGUI.score = 0;
        Application.platform = RuntimePlatform.IPhonePlayer;
        Candy.nCandy = Candy.currentNCandy = 0;
        CamControl.TAMPA = 0;
        Console.SetOut(printed = new StringWriter());
    }

    /// <summary>Starts, registers the example's scenes and loads one.</summary>
    public static void Load(string scene)
    {
        Start();
        Scenes.Register();
        Application.LoadLevel(scene);
        Host.Frame(1 / 60f);
    }

    /// <summary>Registers Level3 to Level19, then "Menu 1" and "Menu 2", after the example's scenes.</summary>
    public static void MoreLevels()
    {
        for (int i = 3; i < 20; i++) Host.AddScene("Level" + i, Scenes.Level);
        Host.AddScene("Menu 1", () => { });
        Host.AddScene("Menu 2", () => { });
    }

    public static string[] Lines => printed.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToArray();
    public static int Count(string line) => Lines.Count(l => l == line);

    /// <summary>Asserts that these lines were printed in this order, others between them.</summary>
    public static void Printed(params string[] expected)
    {
        int at = 0;
        string[] lines = Lines;
        foreach (string line in expected)
        {
            at = Array.IndexOf(lines, line, at);
            Assert.True(at >= 0, "not printed in order: " + line);
        }
    }

    /// <summary>Runs the given seconds, then collects the game events raised from then on.</summary>
    public static List<EventTypes> Events(float seconds)
    {
        Host.Run(seconds);
        var events = new List<EventTypes>();
        GameGUI.GAME_EVENT += events.Add;
        return events;
    }

    /// <summary>The scripts whose handlers GameGUI.GAME_EVENT holds.</summary>
    public static object[] Listeners => GameGUI.GAME_EVENT.GetInvocationList().Select(d => d.Target).ToArray();

    public static GameObject Find(string name) => Host.objects.First(o => o.name == name);
    public static int Found(string name) => Host.objects.Count(o => o.name == name);

    public static Transform Point(string name, float x = 0, float y = 0)
    {
        var t = new GameObject(name).transform;
        t.position = new Vector3(x, y, 0);
        return t;
    }

    public static T Add<T>(string name, float x = 0, float y = 0) where T : Component, new() => Point(name, x, y).gameObject.AddComponent<T>();

    public static AudioManager Audio(params string[] ids)
    {
        var manager = Add<AudioManager>("AudioManager");
        manager.audioClips = Scenes.Clips(ids);
        return manager;
    }

    /// <summary>The player's body: tagged "Player", with its Coletor.</summary>
    public static Rigidbody2D Body(float x = 0, float y = 0)
    {
        var body = Add<Rigidbody2D>("Plump", x, y);
        body.tag = "Player";
        body.gameObject.AddComponent<CircleCollider2D>();
        body.gameObject.AddComponent<Coletor>().particulasMola = body.gameObject.AddComponent<ParticleEmitter>();
        return body;
    }

    public static T Trigger<T>(string tag, float x, float y) where T : Collider2D, new()
    {
        var trigger = Add<T>(tag, x, y);
        trigger.tag = tag;
        trigger.isTrigger = true;
        return trigger;
    }

    public static HitCurve[] Bounce() => new[]
    {
        new HitCurve { curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.5f), new Keyframe(1, 0)), eixos = Vector3.one }
    };
}
