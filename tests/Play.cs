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
        PlayServicesWrapper.PlayServicesPromptAuthentication = true;
        Console.SetOut(said);
    }

    public void Dispose() => Console.SetOut(console);

    protected string Said => said.ToString();
    protected int Count(string text) => Regex.Matches(Said, Regex.Escape(text)).Count;
}
