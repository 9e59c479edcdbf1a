using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh player for each test: no scenes, objects or saved prefs, the scripts' statics as at launch.</summary>
static class World
{
    /// <summary>Returns what the host prints from now on.</summary>
    public static StringWriter Start()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        GameGUI.GAME_EVENT = null;
        GameGUI.LEVEL_STARTED = GameGUI.TIMER_PAUSED = false;
        Candy.nCandy = Candy.currentNCandy = 0;
        CamControl.TAMPA = 0;
        var printed = new StringWriter();
        Console.SetOut(printed);
        return printed;
    }

    public static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    public static AudioManager Audio(params string[] ids)
    {
        var manager = Add<AudioManager>("AudioManager");
        manager.audioClips = Array.ConvertAll(ids, id => new AudioManagerClip
        {
            id = id, clip = new AudioClip { name = id, length = 1 }, audioType = id == "music" ? AudioType.Music : AudioType.FX
        });
        return manager;
    }
}
