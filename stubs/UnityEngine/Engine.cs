// Stand-in for the Unity engine's player loop, and the host's way in: the scene registry, one frame
// at a time, the pointer and the Back key, prefabs, and a list of what is on screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine;

public static class Engine
{
    internal sealed class Invoke
    {
        internal MonoBehaviour behaviour;
        internal string method;
        internal float next, rate;
    }

    public static readonly Dictionary<string, Action> Scenes = new();
    public static string Scene { get; private set; }
    public static bool HasQuit { get; internal set; }
    // What OnGUI drew in the last frame; each point is in screen pixels from the bottom-left.
    public static readonly List<(string kind, string text, Vector3 at)> Gui = new();
    public static IReadOnlyList<GameObject> Objects => objects;

    internal static readonly List<GameObject> objects = new();
    internal static readonly List<Component> components = new();
    internal static readonly HashSet<GameObject> doomed = new();
    internal static readonly Dictionary<GameObject, float> timers = new();
    internal static readonly List<Invoke> invokes = new();
    internal static readonly List<(MonoBehaviour behaviour, IEnumerator routine)> coroutines = new();
    internal static float gameTime;
    internal static string nextScene;
    internal static KeyCode? key;
    internal static bool down;
    static KeyCode? nextKey;
    static bool nextDown, up, nextUp;
    static GameObject pressed;
    static HashSet<(GameObject, GameObject)> touching = new();
    static readonly Dictionary<(Type, string), MethodInfo> methods = new();
    static readonly Stopwatch clock = Stopwatch.StartNew();
    // Physics runs in Unity's fixed steps of 0.02 game seconds, as many as the frame covers.
    const float FixedStep = 0.02f;
    static float unstepped;

    public static void Press(float x, float y)
    {
        Move(x, y);
        nextDown = true;
    }

    public static void Move(float x, float y) => Input.mousePosition = new Vector3(x, y);

    public static void Release(float x, float y)
    {
        Move(x, y);
        nextUp = true;
    }

    public static void Key(KeyCode k) => nextKey = k;

    // Takes the object and its children out of the live scene: only Instantiate brings copies in.
    public static GameObject Prefab(GameObject go)
    {
        go.isPrefab = true;
        objects.Remove(go);
        foreach (var c in go.components) components.Remove(c);
        foreach (var child in go.transform.children) Prefab(child.gameObject);
        return go;
    }

    public static void Frame()
    {
        if (nextScene != null) Load();
        // As in Unity, one frame never covers more than a third of a second.
        float dt = Math.Min((float)clock.Elapsed.TotalSeconds, 1 / 3f) * Time.timeScale;
        clock.Restart();
        (key, nextKey, down, nextDown, up, nextUp) = (nextKey, null, nextDown, false, nextUp, false);

        foreach (var c in components.ToArray())
            if (!c.awake && c.gameObject.activeInHierarchy) Wake(c);
        foreach (var b in Behaviours())
            if (!b.started)
            {
                b.started = true;
                Send(b, "Start");
            }

        gameTime += dt;
        foreach (var t in timers.Where(t => t.Value <= gameTime).ToArray())
        {
            timers.Remove(t.Key);
            doomed.Add(t.Key);
        }
        foreach (var i in invokes.ToArray())
        {
            if (i.behaviour.destroyed) invokes.Remove(i);
            else if (gameTime >= i.next)
            {
                i.next += i.rate;
                Send(i.behaviour, i.method);
            }
        }

        for (unstepped += dt; unstepped >= FixedStep; unstepped -= FixedStep) Physics(FixedStep);
        Mouse();
        foreach (var b in Behaviours())
            if (b.started) Send(b, "Update");
        // Unlike Unity, what a coroutine yields is ignored, so each step takes one frame, where
        // Unity waits as the yielded value says. A disabled behaviour or an inactive object only
        // pauses the coroutine here; Unity keeps it running on a disabled behaviour and stops it
        // for good on an inactive object.
        foreach (var co in coroutines.ToArray())
        {
            if (co.behaviour.destroyed) coroutines.Remove(co);
            else if (Runs(co.behaviour) && !Guard(co.behaviour, "coroutine", () => co.routine.MoveNext())) coroutines.Remove(co);
        }
        Gui.Clear();
        // OnGUI runs once a frame here, while Unity calls it several times a frame, once for each
        // GUI event.
        foreach (var b in Behaviours())
            if (b.started) Send(b, "OnGUI");

        foreach (var go in doomed.ToArray()) Kill(go);
        doomed.Clear();
        key = null;
        down = false;
    }

    static void Load()
    {
        foreach (var go in objects.ToArray()) Kill(go);
        doomed.Clear();
        timers.Clear();
        invokes.Clear();
        coroutines.Clear();
        touching.Clear();
        Scene = nextScene;
        nextScene = null;
        Debug.Log("Scene loaded: " + Scene);
        Scenes[Scene]();
    }

    static IEnumerable<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>().ToArray().Where(Runs);

    static bool Runs(MonoBehaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

    static void Wake(Component c)
    {
        c.awake = true;
        if (c is not MonoBehaviour b) return;
        Send(b, "Awake");
        if (b.enabled) Send(b, "OnEnable");
    }

    // Calls a script's message by name, public or private; an exception is printed and the frame goes on.
    static void Send(MonoBehaviour b, string name, object arg = null)
    {
        var id = (b.GetType(), name);
        if (!methods.TryGetValue(id, out var m))
            methods[id] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (m != null) Guard(b, name, () => m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }));
    }

    static bool Guard(MonoBehaviour b, string name, Func<object> call)
    {
        try
        {
            return call() is not false;
        }
        catch (Exception e)
        {
            if (e is TargetInvocationException) e = e.InnerException;
            Debug.Log($"Error in {b.GetType().Name}.{name}: {e.GetType().Name}: {e.Message}");
            return false;
        }
    }

    static void SendAll(GameObject go, string name, object arg = null)
    {
        foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
            if (Runs(b)) Send(b, name, arg);
    }

    static float Radius(GameObject o) => o.collider2D is CircleCollider2D c ? c.radius : 0.5f;

    static bool Touches(GameObject o, Vector3 p) => Vector2.Distance(o.transform.position, p) < Radius(o);

    /// <summary>
    /// Unlike Unity's 2D physics, overlapping bodies are never pushed apart. Rotation and
    /// angularVelocity are ignored, and only OnCollisionEnter2D is sent. Both objects need a
    /// Rigidbody2D to collide, where Unity needs one on either. The radius also ignores localScale.
    /// </summary>
    static void Physics(float dt)
    {
        var bodies = objects.Where(o => o.activeInHierarchy && o.rigidbody2D != null).ToArray();
        foreach (var o in bodies)
        {
            var body = o.rigidbody2D;
            body.velocity.y -= 9.81f * body.gravityScale * dt;
            o.transform.position += new Vector3(body.velocity.x * dt, body.velocity.y * dt);
        }

        var solid = bodies.Where(o => o.collider2D is { enabled: true }).ToArray();
        var now = new HashSet<(GameObject, GameObject)>();
        for (int i = 0; i < solid.Length; i++)
            for (int j = i + 1; j < solid.Length; j++)
            {
                var (a, b) = (solid[i], solid[j]);
                if (Vector2.Distance(a.transform.position, b.transform.position) >= Radius(a) + Radius(b)) continue;
                now.Add((a, b));
                if (touching.Contains((a, b))) continue;
                SendAll(a, "OnCollisionEnter2D", new Collision2D(b));
                SendAll(b, "OnCollisionEnter2D", new Collision2D(a));
            }
        touching = now;
    }

    // The press goes to the most recent object whose enabled collider is under the pointer; the
    // release goes to the object that got the press.
    static void Mouse()
    {
        if (down)
        {
            var p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pressed = objects.LastOrDefault(o => o.activeInHierarchy && o.collider2D is { enabled: true } && Touches(o, p));
            if (pressed) SendAll(pressed, "OnMouseDown");
        }
        if (!up) return;
        if (pressed) SendAll(pressed, "OnMouseUp");
        pressed = null;
    }

    /// <summary>
    /// Unlike Unity, no OnDisable or OnDestroy message reaches the destroyed object's scripts.
    /// </summary>
    static void Kill(GameObject go)
    {
        if (go.destroyed) return;
        go.destroyed = true;
        objects.Remove(go);
        foreach (var c in go.components)
        {
            c.destroyed = true;
            components.Remove(c);
        }
        foreach (var child in go.transform.children.ToArray()) Kill(child.gameObject);
        go.transform.parent = null;
    }

    // Unity's serializer leaves no public string, array, list or style null.
    internal static T Serialized<T>(T c) where T : Component
    {
        foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            var t = f.FieldType;
            if (f.GetValue(c) != null || !(t == typeof(string) || t.IsArray || t.IsGenericType || t == typeof(GUIStyle))) continue;
            f.SetValue(c, t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t));
        }
        return c;
    }

    // A copy of the object with its children; each component is new, with the original's public fields.
    internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
    {
        var made = new List<Component>();
        var copy = Copy(original, null, made);
        copy.name += "(Clone)";
        if (position.HasValue) copy.transform.position = position.Value;
        if (rotation.HasValue) copy.transform.rotation = rotation.Value;
        foreach (var c in made)
            if (c.gameObject.activeInHierarchy) Wake(c);
        return copy;
    }

    static GameObject Copy(GameObject original, Transform parent, List<Component> made)
    {
        var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
        copy.transform.parent = parent;
        foreach (var c in original.components)
        {
            var n = c is Transform ? copy.transform : copy.Add((Component)Activator.CreateInstance(c.GetType()));
            // Unlike Unity's Instantiate, only public fields are copied, and they are copied by
            // reference. Arrays and lists stay shared with the original. A field that points into
            // the original's hierarchy still points there, where Unity remaps it to the copy.
            foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) f.SetValue(n, f.GetValue(c));
            made.Add(n);
        }
        copy.transform.position = original.transform.position;
        foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform, made);
        return copy;
    }

    // The screen: objects with an enabled renderer, texts, the last frame's GUI, and the settings.
    public static string Describe()
    {
        var s = new StringBuilder($"Scene: {Scene}\n");
        foreach (var o in objects.Where(o => o.activeInHierarchy))
        {
            var at = Camera.main.WorldToScreenPoint(o.transform.position);
            if (o.renderer is { enabled: true } r && at.x >= 0 && at.x <= Screen.width && at.y >= 0 && at.y <= Screen.height)
                s.Append($"  {o.name}{(r is SpriteRenderer { sprite: not null } sr ? $" [{sr.sprite.name}]" : "")} at {Px(at)}\n");
            if (o.guiText is { enabled: true } g && g.text != "")
                s.Append($"  text \"{g.text.Replace("\n", " ")}\" at {Px(new Vector3(g.transform.position.x * Screen.width, g.transform.position.y * Screen.height))}\n");
        }
        foreach (var (kind, text, at) in Gui) s.Append($"  {kind} \"{text.Trim()}\" at {Px(at)}\n");
        s.Append($"Time.timeScale {Time.timeScale}, AudioListener.volume {AudioListener.volume}, pause {AudioListener.pause}\n");
        s.Append("PlayerPrefs: " + string.Join(", ", PlayerPrefs.values.Select(p => $"{p.Key}={p.Value}")) + "\n");
        return s.ToString();
    }

    static string Px(Vector3 v) => $"({v.x:0}, {v.y:0})";
}
