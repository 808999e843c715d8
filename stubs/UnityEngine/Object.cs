// Stand-in for the Unity engine (Unity 4 scripting API): objects, components and transforms, with
// only the members that the game's scripts, the plug-in stand-ins and the host call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    // As in Unity, a destroyed object equals null and is false.
    static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
    public static implicit operator bool(Object o) => Alive(o);
    public static bool operator ==(Object a, Object b) =>
        ReferenceEquals(a, null) || ReferenceEquals(b, null) ? !Alive(a) && !Alive(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object o) => ReferenceEquals(this, o);
    public override int GetHashCode() => base.GetHashCode();

    public static Object Instantiate(Object original) => Engine.Clone((GameObject)original, null, null);
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
        Engine.Clone((GameObject)original, position, rotation);

    // Destroying takes effect at the end of the frame; with a delay, after that many game seconds.
    public static void Destroy(Object obj)
    {
        if (obj is GameObject go) Engine.doomed.Add(go);
    }

    public static void Destroy(Object obj, float t)
    {
        if (obj is GameObject go) Engine.timers[go] = Engine.gameTime + t;
    }
}

public sealed class GameObject : Object
{
    public string tag = "Untagged";
    internal bool activeSelf = true, isPrefab;
    internal readonly List<Component> components = new();
    public Transform transform { get; }

    public GameObject(string name)
    {
        this.name = name;
        Engine.objects.Add(this);
        transform = Add(new Transform());
    }

    internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new() => Engine.Serialized(Add(new T()));

    internal T Add<T>(T c) where T : Component
    {
        c.gameObject = this;
        components.Add(c);
        if (!isPrefab) Engine.components.Add(c);
        return c;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    // Itself and its active descendants, depth-first in the order they were added.
    public T[] GetComponentsInChildren<T>() where T : Component
    {
        var found = new List<T>();
        Collect(found);
        return found.ToArray();
    }

    void Collect<T>(List<T> found)
    {
        found.AddRange(components.OfType<T>());
        foreach (var child in transform.children)
            if (child.gameObject.activeSelf) child.gameObject.Collect(found);
    }

    public static GameObject FindGameObjectWithTag(string tag) =>
        Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

    public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
    public Renderer renderer => GetComponent<Renderer>();
    internal Collider2D collider2D => GetComponent<Collider2D>();
    internal GUIText guiText => GetComponent<GUIText>();
}

public class Component : Object
{
    internal bool awake, started;
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T[] GetComponentsInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>();
    public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;
    public Collider2D collider2D => gameObject.collider2D;
    public GUIText guiText => gameObject.guiText;
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    // The first step runs now, then one step a frame.
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext()) Engine.coroutines.Add((this, routine));
    }

    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        Engine.invokes.Add(new Engine.Invoke { behaviour = this, method = methodName, next = Engine.gameTime + time, rate = repeatRate });
}

public sealed class Transform : Component
{
    Vector3 pos;
    Transform up;
    internal readonly List<Transform> children = new();
    public Quaternion rotation = Quaternion.identity;
    public Vector3 localScale = new(1, 1, 1);

    // World position; moving an object moves its children with it.
    public Vector3 position
    {
        get => pos;
        set
        {
            var offset = value - pos;
            pos = value;
            foreach (var child in children) child.position += offset;
        }
    }

    // A child of a prefab is part of the prefab.
    public Transform parent
    {
        get => up;
        set
        {
            up?.children.Remove(this);
            up = value;
            if (value == null) return;
            value.children.Add(this);
            if (value.gameObject.isPrefab) Engine.Prefab(gameObject);
        }
    }
}
