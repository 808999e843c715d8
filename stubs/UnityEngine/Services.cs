// Stand-in for the Unity engine's static services: application, screen, input, storage, time, sound,
// the immediate-mode GUI and the social platform. Nothing here reaches a device or a network; storage
// touches the disk only in the file that the host names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Application
    {
        // The stand-in plays the editor's part.
        public static bool isEditor => true;

        // Scene names match without regard to case; the scene loads at the start of the next frame.
        public static void LoadLevel(string name)
        {
            var scene = Engine.Scenes.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
            if (scene == null) Debug.Log($"Error: scene '{name}' couldn't be loaded: it is not registered");
            else Engine.nextScene = scene;
        }

        public static void OpenURL(string url) => Debug.Log("Opened URL: " + url);

        public static void Quit()
        {
            Debug.Log("Application quit");
            Engine.HasQuit = true;
        }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        // In pixels from the bottom-left of the screen.
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => Engine.key == key;
    }

    // In memory for the run; a file the host names keeps them from one run to the next, as the player
    // keeps them on disk.
    public static class PlayerPrefs
    {
        public static string file;
        internal static SortedDictionary<string, object> kept;
        internal static SortedDictionary<string, object> values => kept ??= Read();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetString(string key, string value) => Set(key, value);

        static void Set(string key, object value)
        {
            values[key] = value;
            if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        static SortedDictionary<string, object> Read()
        {
            var read = new SortedDictionary<string, object>();
            if (file == null || !File.Exists(file)) return read;
            foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)))
                read[p.Key] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : p.Value.GetString();
            return read;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public sealed class HideInInspector : Attribute { }

    public sealed class WaitForEndOfFrame { }

    public class GUIStyle
    {
        public int fontSize;
        public bool wordWrap;
        public FontStyle fontStyle;
    }

    public enum FontStyle { Normal, Bold }

    // Records what is drawn for the engine's list; a button is true in the frame of a press inside it.
    public static class GUI
    {
        public delegate void WindowFunction(int id);
        static Vector2 origin;

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
        {
            Draw("window", text, clientRect);
            origin = new Vector2(clientRect.x, clientRect.y);
            func(id);
            origin = default;
            return clientRect;
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            var r = Draw("button", text, position);
            return Engine.down && r.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        }

        public static void Label(Rect position, string text, GUIStyle style) => Draw("label", text, position);

        public static void DrawTexture(Rect position, Texture image) { }

        public static void DragWindow() { }

        static Rect Draw(string kind, string text, Rect r)
        {
            r = new Rect(r.x + origin.x, r.y + origin.y, r.width, r.height);
            Engine.Gui.Add((kind, text, new Vector3(r.x + r.width / 2, Screen.height - (r.y + r.height / 2))));
            return r;
        }
    }

    // Before a platform is set, sign-in and score reports answer false.
    public static class Social
    {
        sealed class NoUser : ILocalUser
        {
            public bool authenticated => false;
            public void Authenticate(Action<bool> callback) => callback(false);
        }

        static readonly ILocalUser nobody = new NoUser();
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser => Active?.localUser ?? nobody;

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (Active == null) callback(false);
            else Active.ReportScore(score, board, callback);
        }

        public static void ShowLeaderboardUI() => Active?.ShowLeaderboardUI();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }
}
