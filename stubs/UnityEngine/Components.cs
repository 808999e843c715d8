// Stand-in for the Unity engine's built-in components and assets. Nothing is drawn: art is a named
// placeholder, and the engine lists what would be on screen.
namespace UnityEngine;

public class Sprite : Object { }

public class Texture : Object { }

public class AudioClip : Object { }

public class Material : Object
{
    public Color color;
}

public class Renderer : Component
{
    public bool enabled = true;
    Material own;
    public Material material => own ??= new Material();
}

public class SpriteRenderer : Renderer
{
    public Sprite sprite;
}

public class LineRenderer : Renderer { }

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float angularVelocity, gravityScale = 1;
}

public class Collider2D : Behaviour { }

public class CircleCollider2D : Collider2D
{
    public float radius = 0.5f;
}

public class Collision2D
{
    internal Collision2D(GameObject other) => gameObject = other;
    public GameObject gameObject { get; }
}

// Its transform's position is in viewport units.
public class GUIText : Behaviour
{
    public string text = "";
    public int fontSize;
    public TextAnchor anchor;
}

public enum TextAnchor { UpperLeft, UpperCenter }

public class ParticleSystem : Component
{
    public void Play() => Debug.Log(gameObject.name + ": particles play");
}

public class AudioSource : Behaviour
{
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) =>
        Debug.Log($"Sound: {clip?.name} at volume {volume}");
}

// The main camera: orthographic at (0, 0, -10), showing 10 world units above and below its centre.
public sealed class Camera
{
    public static Camera main { get; } = new();
    const float Size = 10;
    readonly Vector3 position = new(0, 0, -10);
    static float HalfWidth => Size * Screen.width / Screen.height;

    public Vector3 ViewportToWorldPoint(Vector3 v) =>
        new(position.x + (v.x - 0.5f) * 2 * HalfWidth, position.y + (v.y - 0.5f) * 2 * Size, position.z + v.z);

    public Vector3 WorldToViewportPoint(Vector3 p) =>
        new((p.x - position.x) / (2 * HalfWidth) + 0.5f, (p.y - position.y) / (2 * Size) + 0.5f, p.z - position.z);

    public Vector3 WorldToScreenPoint(Vector3 p)
    {
        var v = WorldToViewportPoint(p);
        return new(v.x * Screen.width, v.y * Screen.height, v.z);
    }

    public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
}
