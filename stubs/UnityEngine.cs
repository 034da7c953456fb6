// Stand-in for the Unity engine: only what src/ and Program.cs call. Engine plays the part of
// Unity's player loop; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    // An active copy that holds a copy of each component.
    public static GameObject Instantiate(GameObject original) {
        var copy = new GameObject();
        copy.components.Clear();
        foreach (var c in original.components) copy.Attach((Component)c.MemberwiseClone());
        return copy;
    }

    /// <summary>
    /// Removes the object at once here, while Unity delays the actual destruction until after the
    /// current Update loop.
    /// </summary>
    public static void Destroy(Object o) {
        var parts = o is GameObject g ? g.components.ToList() : new List<Component> { (Component)o };
        foreach (var c in parts) {
            c.gameObject.components.Remove(c);
            if (c is MonoBehaviour b) Engine.live.Remove(b);
        }
    }
}

public class GameObject : Object
{
    internal List<Component> components = new();
    public Transform transform;
    public bool activeSelf { get; private set; } = true;

    public GameObject() { AddComponent(typeof(Transform)); }
    public void SetActive(bool value) { activeSelf = value; }
    public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    internal Component Attach(Component c) {
        c.gameObject = this;
        components.Add(c);
        if (c is Transform t) transform = t;
        // Awake and Start wait for the next Engine.Frame here, while Unity calls Awake inside
        // AddComponent or Instantiate.
        if (c is MonoBehaviour b) Engine.pending.Add(b);
        return c;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
}

public class Transform : Component
{
    public Vector3 position;
    /// <summary>
    /// Euler angles are stored as they are set, so -90 stays -90; Unity reads them back between 0
    /// and 360, here as 270.
    /// </summary>
    public Vector3 eulerAngles;
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(string methodName) {
        var routine = (this, methodName, (IEnumerator)Engine.Call(this, methodName));
        Engine.routines.Add(routine);
        if (!routine.Item3.MoveNext()) Engine.routines.Remove(routine);
    }

    public void StopCoroutine(string methodName) {
        Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
    }
}

/// <summary>In the place of Unity's player loop.</summary>
public static class Engine
{
    internal static List<MonoBehaviour> pending = new();
    internal static List<MonoBehaviour> live = new();
    internal static List<(MonoBehaviour owner, string name, IEnumerator routine)> routines = new();

    public static void Frame(float deltaTime) {
        Time.deltaTime = deltaTime;
        var waiting = routines.ToArray();
        var fresh = pending.ToArray();
        pending.Clear();
        foreach (var b in fresh) Call(b, "Awake");
        foreach (var b in fresh) Call(b, "Start");
        live.AddRange(fresh);
        foreach (var b in live.ToArray())
            if (b.gameObject.activeSelf && live.Contains(b)) Call(b, "Update");
        foreach (var r in waiting)
            if (routines.Contains(r) && !r.routine.MoveNext()) routines.Remove(r);
    }

    public static void Clear() {
        pending.Clear();
        live.Clear();
        routines.Clear();
    }

    internal static object Call(MonoBehaviour b, string method) =>
        b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
}

/// <summary>
/// Record equality compares exactly, while Unity's Vector3 == treats vectors within about 1e-5 of
/// each other as equal.
/// </summary>
public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float k) => new(a.x * k, a.y * k, a.z * k);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    /// <summary>
    /// A zero vector gives NaN components here, whereas Unity returns the zero vector.
    /// </summary>
    public Vector3 normalized => this * (1 / magnitude);
}

public record struct Vector2(float x, float y)
{
    public static Vector2 up => new(0, 1);

    /// <summary>The counter-clockwise angle in degrees from one vector to the other.</summary>
    public static float SignedAngle(Vector2 from, Vector2 to) =>
        MathF.Atan2(from.x * to.y - from.y * to.x, from.x * to.x + from.y * to.y) / Mathf.Deg2Rad;
}

public record struct Color(float r, float g, float b, float a = 1)
{
    public static Color black => new(0, 0, 0);
    public static Color grey => new(0.5f, 0.5f, 0.5f);
}

public class Material : Object { public Color color; }
public class Sprite : Object { }
public class WaitForEndOfFrame { }
public class SerializeField : Attribute { }
public class HideInInspector : Attribute { }

public static class Time { public static float deltaTime; }

public static class Input
{
    public static bool mouseHeld;
    /// <summary>
    /// The button argument is ignored, so every button reads the one held flag; Unity tracks each
    /// button on its own.
    /// </summary>
    public static bool GetMouseButton(int button) => mouseHeld;
}

public static class Mathf
{
    public const float Deg2Rad = MathF.PI / 180;
    public static float Sin(float f) => MathF.Sin(f);
    public static float Cos(float f) => MathF.Cos(f);
}
