// A plain stand-in for the Unity engine: value types, physics, rendering, audio, camera, input.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public record struct Vector2(float x, float y)
{
    public static Vector2 left => new(-1f, 0f);
    public static Vector2 right => new(1f, 0f);
    public float magnitude => MathF.Sqrt(x * x + y * y);
    public Vector2 normalized => this / MathF.Max(magnitude, 1e-5f);
    public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    public static Vector2 operator /(Vector2 a, float d) => new(a.x / d, a.y / d);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
    public override string ToString() => $"({x:F2}, {y:F2})";
}

public record struct Vector3(float x, float y, float z = 0f)
{
    public Vector3 normalized => this / MathF.Max(MathF.Sqrt(x * x + y * y + z * z), 1e-5f);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator /(Vector3 a, float d) => new(a.x / d, a.y / d, a.z / d);
}

public struct Quaternion
{
    public static Quaternion identity => default;
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public record struct Color(float r, float g, float b, float a = 1f)
{
    public static Color red => new(1f, 0f, 0f);
    public static Color green => new(0f, 1f, 0f);
    public static Color white => new(1f, 1f, 1f);
    public static Color gray => new(0.5f, 0.5f, 0.5f);
    public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
}

public record struct LayerMask(int value)
{
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new(value);
}

public class HeaderAttribute(string header) : Attribute;

public enum ForceMode2D { Impulse }

public class Rigidbody2D : Component
{
    /// <summary>
    /// Velocity is only stored here: unlike Unity's physics, nothing moves the transform by it or
    /// applies gravity, so bodies stay where they are placed.
    /// </summary>
    public Vector2 linearVelocity;
    public float gravityScale = 1f, mass = 1f;
    public void AddForce(Vector2 force, ForceMode2D mode) => linearVelocity += force / mass;
}

public class Collider2D : Behaviour { }

public class Collision2D
{
    public GameObject gameObject;
}

public static class Physics2D
{
    /// <summary>
    /// Unlike Unity, which tests collider shapes, this returns the first active collider on a
    /// masked layer whose object's position lies within the radius.
    /// </summary>
    public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => Object.FindObjectsOfType<Collider2D>()
        .FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && Vector2.Distance(point, c.transform.position) <= radius);
}

public class SpriteRenderer : Component
{
    public bool flipX;
    public Color color = Color.white;
}

public class Animator : Behaviour
{
    private Dictionary<string, bool> bools = new();
    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
}

public class AudioClip : Object { }

public class AudioSource : Behaviour
{
    public List<string> played = new();
    /// <summary>
    /// Records the clip's name instead of playing audio.
    /// </summary>
    public void PlayOneShot(AudioClip clip) => played.Add(clip.name);
}

public static class Gizmos
{
    public static Color color;
    public static void DrawWireSphere(Vector3 center, float radius) { }
}

// Orthographic, looking along +z.
public class Camera : Behaviour
{
    public float orthographicSize = 5f;
    public int pixelWidth = 800, pixelHeight = 600;
    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    private Vector3 size => new(2f * orthographicSize * pixelWidth / pixelHeight, 2f * orthographicSize, 1f);

    public Vector3 WorldToViewportPoint(Vector3 p)
    {
        Vector3 v = p - transform.position;
        return new Vector3(v.x / size.x + 0.5f, v.y / size.y + 0.5f, v.z);
    }

    public Vector3 ViewportToWorldPoint(Vector3 v) => transform.position + new Vector3((v.x - 0.5f) * size.x, (v.y - 0.5f) * size.y, v.z);
    public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));
}

public enum KeyCode { Space, LeftShift, Q, E, Escape, Mouse0 }

public static class Input
{
    private static Dictionary<string, float> axes = new();
    internal static HashSet<KeyCode> keysDown = new();
    public static Vector3 mousePosition;

    /// <summary>
    /// An axis that was never set gives 0 here, whereas Unity throws for an axis that is not set
    /// up.
    /// </summary>
    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    public static bool GetMouseButtonDown(int button) => keysDown.Contains(KeyCode.Mouse0 + button);

    // The host's calls.
    public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    public static void Press(KeyCode key) => keysDown.Add(key);
}

public static class Application
{
    public static bool quitRequested;
    public static void Quit() => quitRequested = true;
}
