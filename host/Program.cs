// Stands in for the engine's scene loading and for the player's screen and touch: loads the main
// menu, then plays the game from typed commands, one a line.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

const string Help = "Commands: wait S | click X Y | drag X1 Y1 X2 Y2 | key escape | show | quit (X and Y: screen pixels from the bottom-left)";

PlayerPrefs.file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
Scenes.Register();
Application.LoadLevel("Main Menu");
Engine.Frame();
Console.WriteLine(Help);
string line;
while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    var n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN).ToArray();
    if (words.Length == 0) continue;
    if (words[0] == "quit") break;
    if (words[0] == "show") Console.Write(Engine.Describe());
    else if (words[0] == "wait" && n.Length == 1 && n[0] >= 0) Run(n[0]);
    else if (words[0] == "click" && n.Length == 2 && !n.Any(float.IsNaN))
    {
        Run(0.1); // a finger takes about this long between touches
        Engine.Press(n[0], n[1]);
        Engine.Frame();
        Engine.Release(n[0], n[1]);
        Engine.Frame();
    }
    else if (words[0] == "drag" && n.Length == 4 && !n.Any(float.IsNaN))
    {
        Run(0.1);
        Engine.Press(n[0], n[1]);
        Engine.Frame();
        for (int i = 1; i <= 10; i++)
        {
            Thread.Sleep(33);
            Engine.Move(n[0] + (n[2] - n[0]) * i / 10, n[1] + (n[3] - n[1]) * i / 10);
            Engine.Frame();
        }
        Engine.Release(n[2], n[3]);
        Engine.Frame();
    }
    else if (line.Trim() == "key escape")
    {
        Engine.Key(KeyCode.Escape);
        Engine.Frame();
        Engine.Frame();
    }
    else Console.WriteLine(Help);
}

// Frames in real time, about sixty a second.
static void Run(double seconds)
{
    var clock = Stopwatch.StartNew();
    while (clock.Elapsed.TotalSeconds < seconds && !Engine.HasQuit)
    {
        Engine.Frame();
        Thread.Sleep(16);
    }
}
