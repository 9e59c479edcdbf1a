// Stand-in for the NGUI plugin: labels, textures, sliders and tweens hold their state; label text
// and NGUITools.SetActive print a line.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    string shown;
    public string text
    {
        get => shown;
        set { if (shown != value) Host.Print("label " + name + ": " + value); shown = value; }
    }
}

public class UITexture : MonoBehaviour
{
    public Color color = new Color(1, 1, 1, 1);
}

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback callback;
    public EventDelegate(Callback call) { callback = call; }
    public void Execute() => callback();
}

/// <summary>Setting value to a new number runs the onChange list.</summary>
public class UISlider : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    float current;
    public float value
    {
        get => current;
        set
        {
            if (current == value) return;
            current = value;
            foreach (EventDelegate d in onChange) d.Execute();
        }
    }
}

/// <summary>Runs its tween factor from 0 to 1 over duration seconds once played forward.</summary>
public class UITweener : MonoBehaviour
{
    public float duration = 1, tweenFactor;
    public void ResetToBeginning() => tweenFactor = 0;
    public void PlayForward() => enabled = true;
    void Update()
    {
        tweenFactor = Mathf.Clamp(tweenFactor + Time.deltaTime / duration, 0, 1);
        if (tweenFactor >= 1) enabled = false;
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go.activeSelf == state) return;
        go.SetActive(state);
        Host.Print((state ? "show " : "hide ") + go.name);
    }
}
