using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: registers the scenes, loads the menu and plays the input lines of the file named as
/// the argument, or its own short list. After each wait it prints what the screen shows.
/// </summary>
static class Program
{
    // Taps Level1's pipe, lets the level play to its results, then goes back to the menu.
    static readonly string[] ownLines = { "wait 1", "down 358 384", "wait 0.1", "up", "wait 1", "wait 6", "press Menu", "wait 1" };
    static readonly string[] buttons = { "Pause", "PauseOFF", "Reset", "Menu", "NextLevel" };

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Main(string[] args)
    {
        Scenes.Register();
        Application.LoadLevel("Menu");
        foreach (string line in args.Length > 0 ? File.ReadAllLines(args[0]) : ownLines)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            switch (w[0])
            {
                case "wait":
                    Host.Run(Number(w[1]));
                    Vector3 up = Scenes.Camera.transform.up;
                    double angle = Math.Atan2(-up.x, up.y) * 180 / Math.PI;
                    Host.Print(FormattableString.Invariant($"screen angle {angle:0.0} body ") + (Scenes.Body == null ? "-" : Scenes.Body.position.ToString()));
                    break;
                case "down": Input.Press(Number(w[1]), Number(w[2])); break;
                case "move": Input.Move(Number(w[1]), Number(w[2])); break;
                case "up": Input.Release(); break;
                case "key": Input.PressKey(Enum.Parse<KeyCode>(w[1])); break;
                case "press" when Scenes.Gui != null && Array.IndexOf(buttons, w[1]) >= 0:
                    typeof(GameGUI).GetMethod(w[1]).Invoke(Scenes.Gui, null);
                    break;
                case "slide" when Scenes.Volume != null && (w[1] == "music" || w[1] == "fx"):
                    (w[1] == "music" ? Scenes.Volume.music : Scenes.Volume.Fx).value = Number(w[2]);
                    break;
                default: Host.Print("not played: " + line); break;
            }
        }
    }
}
