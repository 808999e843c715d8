using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine is static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh install: no saved settings, no platform, no ad, and hears what the
// stand-ins print.
public abstract class Play : IDisposable
{
    readonly StringWriter said = new();
    readonly TextWriter console = Console.Out;

    static Play() => Scenes.Register();

    protected Play()
    {
        PlayerPrefs.values.Clear();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        AudioListener.pause = false;
        Social.Active = null;
        Engine.HasQuit = false;
        AdTracker.StartAppAdLoaded = false;
        typeof(AdTracker).GetField("adHasBeenShown", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        ((Stopwatch)typeof(AdTracker).GetField("timer", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Reset();
        PlayServicesWrapper.PlayServicesPromptAuthentication = true;
        PlayServicesWrapper.Initiated = false;
        Console.SetOut(said);
    }

    public void Dispose() => Console.SetOut(console);

    protected string Said => said.ToString();
    protected int Count(string text) => Regex.Matches(Said, Regex.Escape(text)).Count;

    // Loads a scene as the game does and runs its first frame; tune sets the scene's values before
    // that frame, as its scene file would.
    protected static void Load(string scene, Action tune = null)
    {
        var build = Engine.Scenes[scene];
        Engine.Scenes[scene] = () =>
        {
            build();
            tune?.Invoke();
        };
        Application.LoadLevel(scene);
        Engine.Frame();
        Engine.Scenes[scene] = build;
    }

    // A stage with no creeps to stop is won at its first frame; the next frame puts its end panel up.
    protected static void Win(int level)
    {
        Load("Stage " + level, () => Scene.Enemies = 0);
        Engine.Frame();
    }

    // A stage after a countdown of one second.
    protected static void Start(int level, Action tune = null)
    {
        Load("Stage " + level, () =>
        {
            Scene.StartTime = 1;
            tune?.Invoke();
        });
        Assert.True(Until(() => Scene.HasGameStarted));
    }

    protected static SceneLogic Scene => GameObject.FindGameObjectWithTag("SceneLogic").GetComponent<SceneLogic>();
    protected static GameObject Find(string name) => Engine.Objects.LastOrDefault(o => o.name == name || o.name == name + "(Clone)");
    protected static Vector3 At(string name) => Camera.main.WorldToScreenPoint(Find(name).transform.position);
    protected static string[] Texts => Engine.Objects.Select(o => o.GetComponent<GUIText>()).Where(t => t != null).Select(t => t.text).ToArray();

    protected static void Click(Vector3 p)
    {
        Engine.Press(p.x, p.y);
        Engine.Frame();
        Engine.Release(p.x, p.y);
        Engine.Frame();
    }

    protected static void Tap(string name) => Click(At(name));
    protected static void TapGui(string text) => Click(Engine.Gui.Last(g => g.kind == "button" && g.text == text).at);

    protected static void Drag(Vector3 from, Vector3 to)
    {
        Engine.Press(from.x, from.y);
        Engine.Frame();
        Engine.Move(to.x, to.y);
        Engine.Frame();
        Engine.Release(to.x, to.y);
        Engine.Frame();
    }

    // Fires the cannon straight up with a full-length drag.
    protected static void Fire() => Drag(At("Cannon"), At("Cannon") + new Vector3(0, 300));

    protected static void Back()
    {
        Engine.Key(KeyCode.Escape);
        Engine.Frame();
        Engine.Frame();
    }

    // Frames in real time until done, for at most a few seconds.
    protected static bool Until(Func<bool> done, double seconds = 4)
    {
        var clock = Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < seconds)
        {
            Thread.Sleep(5);
            Engine.Frame();
        }
        return done();
    }
}
