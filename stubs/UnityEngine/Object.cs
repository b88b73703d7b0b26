// A plain stand-in for the Unity engine: objects, components and the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object o) => o is { destroyed: false };
    public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // The clone is always active, even when the original is inactive, whereas Unity's copy
        // keeps the original's active state.
        GameObject copy = new GameObject(original.name + "(Clone)");
        copy.transform.position = position;
        original.components.Where(c => !(c is Transform)).ToList().ForEach(c => copy.Attach((Component)c.MemberwiseClone()));
        return copy;
    }

    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        GameObject copy = Instantiate(original, original.transform.position, Quaternion.identity);
        copy.transform.parent = parent;
        return copy;
    }

    /// <summary>
    /// Destruction with no delay takes effect at once here, while Unity waits until the end of the
    /// current frame.
    /// </summary>
    public static void Destroy(Object obj, float t = 0f)
    {
        if (t > 0f)
            PlayerLoop.After(t, obj, () => Destroy(obj));
        else if (obj is GameObject go && GameObject.all.Remove(go))
            go.components.ForEach(c => c.destroyed = go.destroyed = true);
    }

    public static T[] FindObjectsOfType<T>() => GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();
}

public class GameObject : Object
{
    internal static List<GameObject> all = new();
    internal List<Component> components = new();
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        all.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component => Attach(Activator.CreateInstance<T>());

    internal T Attach<T>(T component) where T : Component
    {
        component.gameObject = this;
        components.Add(component);
        PlayerLoop.Call(component, "Awake");
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public bool CompareTag(string tag) => this.tag == tag;
    public void SendMessage(string methodName, object value = null) => components.ToList().ForEach(c => PlayerLoop.Call(c, methodName, value));
    public static GameObject Find(string name) => all.Find(g => g.activeSelf && g.name == name);
    public static GameObject FindGameObjectWithTag(string tag) => all.Find(g => g.activeSelf && g.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
}

public class Transform : Component
{
    public Transform parent; // a child keeps its offset from its parent
    private Vector3 localPosition;

    public Vector3 position
    {
        get => parent ? parent.position + localPosition : localPosition;
        set => localPosition = parent ? value - parent.position : value;
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
            PlayerLoop.After((routine.Current as WaitForSeconds)?.seconds ?? 0f, this, () => StartCoroutine(routine));
    }

    public void Invoke(string methodName, float time) => PlayerLoop.After(time, this, () => PlayerLoop.Call(this, methodName));
}

public class WaitForSeconds(float seconds)
{
    internal float seconds = seconds;
}

public static class Time
{
    public static float time;
    public static float timeScale = 1f;
}

public static class PlayerLoop
{
    private static List<(float at, Object owner, Action act)> timers = new();

    internal static void After(float delay, Object owner, Action act) => timers.Add((Time.time + delay, owner, act));

    // Private ones too, also in a base class.
    internal static void Call(object target, string method, object value = null)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
            if (type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is MethodInfo m)
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
                return;
            }
    }

    // The host's call.
    public static void Run(float seconds, float frameTime = 0.1f)
    {
        for (float t = frameTime / 2; t < seconds; t += frameTime)
        {
            Time.time += frameTime * Time.timeScale;
            var behaviours = GameObject.all.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());
            foreach (MonoBehaviour b in behaviours.Where(b => b && b.enabled && b.gameObject.activeSelf))
            {
                if (!b.started)
                    Call(b, "Start");
                b.started = true;
                // FixedUpdate runs once per frame, right before Update, even at timeScale 0,
                // whereas Unity calls it on a fixed step and not while time is stopped.
                Call(b, "FixedUpdate");
                Call(b, "Update");
            }
            var due = timers.FindAll(d => d.at <= Time.time);
            timers.RemoveAll(d => d.at <= Time.time);
            due.ForEach(d => { if (d.owner) d.act(); });
            Input.keysDown.Clear();
        }
    }
}
