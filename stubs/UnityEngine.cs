// Stand-in for the Unity engine, which these machines lack: it runs the scripts in src/ frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public class Object
{
    public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);

    public static T FindObjectOfType<T>() => Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>
    /// Instantiate returns nothing here, unlike Unity, which returns the clone. The clone's scripts
    /// also get Awake only on the next Frame, whereas Unity calls Awake during Instantiate.
    /// </summary>
    public static void Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name) { tag = original.tag, transform = { position = position, rotation = rotation } };
        foreach (var component in original.components)
        {
            var clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        Engine.objects.Add(copy);
    }
}

public class GameObject(string name) : Object
{
    public string name = name, tag;
    public Transform transform = new Transform();
    internal List<Component> components = new List<Component>();

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
}

public class Collider : Component { }

public class MonoBehaviour : Component
{
    public static void print(object message) => Console.WriteLine(message);

    public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);

    // Unity's messages are the script's own methods, public or private, found by name.
    internal void Send(string message, params object[] args) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

// The host's part: the scenes of the build, the objects of the current scene and the frame step.
public static class Engine
{
    public static List<(string name, Func<List<GameObject>> build)> scenes = new();
    public static List<GameObject> objects = new();
    internal static List<GameObject> destroyed = new();
    internal static int? load;
    static float time;
    static HashSet<MonoBehaviour> started = new();
    static List<(IEnumerator routine, float at)> coroutines = new();
    static HashSet<(GameObject, GameObject)> touching = new();

    static List<MonoBehaviour> Scripts() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

    static void Send(string message) => Scripts().Where(started.Contains).ToList().ForEach(s => s.Send(message));

    internal static void Run(IEnumerator routine)
    {
        if (routine.MoveNext())
            coroutines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    public static void Load(int buildIndex)
    {
        objects = scenes[buildIndex].build();
        started.Clear();
        coroutines.Clear();
        load = null;
    }

    public static void Frame()
    {
        time += Time.deltaTime;
        var fresh = Scripts().Where(s => !started.Contains(s)).ToList();
        started.UnionWith(fresh);
        fresh.ForEach(s => s.Send("Awake"));
        fresh.ForEach(s => s.Send("Start"));

        // Colliders have no size here: two objects with colliders touch within one unit.
        var now = new HashSet<(GameObject, GameObject)>();
        foreach (var a in objects)
            foreach (var b in objects)
            {
                if (a == b || a.GetComponent<Collider>() == null || b.GetComponent<Collider>() is not Collider other
                    || (a.transform.position - b.transform.position).magnitude > 1) continue;
                now.Add((a, b));
                if (!touching.Contains((a, b)))
                    a.components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Send("OnTriggerEnter", other));
            }
        touching = now;

        Send("Update");
        var due = coroutines.Where(c => c.at <= time).ToList();
        coroutines.RemoveAll(due.Contains);
        due.ForEach(c => Run(c.routine));
        Send("LateUpdate");
        objects.RemoveAll(destroyed.Contains);
        destroyed.Clear();
        if (load is int buildIndex) Load(buildIndex);
    }
}

public class WaitForSeconds(float seconds)
{
    internal float seconds = seconds;
}

public static class Time
{
    /// <summary>
    /// Fixed at one sixteenth of a second, unlike Unity, where deltaTime is the measured length of
    /// the last frame.
    /// </summary>
    public static float deltaTime => 1f / 16;
}

public static class Input
{
    public static Dictionary<string, float> axes = new() { ["Horizontal"] = 0, ["Vertical"] = 0 };
    public static Vector3 mousePosition;

    /// <summary>
    /// Returns the set value at once, without the smoothing Unity applies to keyboard axes.
    /// </summary>
    public static float GetAxis(string axisName) => axes[axisName];
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Application
{
    public static bool hasQuit;

    /// <summary>
    /// Only sets a flag that Program.Main's loop checks, unlike Unity, where Quit closes the
    /// player.
    /// </summary>
    public static void Quit() => hasQuit = true;
}

public class SerializeField : Attribute { }

public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
}

public struct Vector3
{
    internal N.Vector3 v;

    Vector3(N.Vector3 v) => this.v = v;
    public Vector3(float x, float y, float z) => v = new(x, y, z);

    public float magnitude => v.Length();

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.v + b.v);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.v - b.v);
    public static Vector3 operator *(Vector3 a, float d) => new(a.v * d);

    public override string ToString() => $"({v.X:F2}, {v.Y:F2}, {v.Z:F2})";

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
}

public struct Quaternion
{
    N.Quaternion q;

    Quaternion(N.Quaternion q) => this.q = q;

    public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

    // Z forward, Y up: turn about Y to the heading, then tilt about X to the slope.
    public static Quaternion LookRotation(Vector3 forward)
    {
        var f = forward.v;
        return new(N.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(f.X, f.Z), -MathF.Atan2(f.Y, MathF.Sqrt(f.X * f.X + f.Z * f.Z)), 0));
    }

    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
    {
        float angle = 2 * MathF.Acos(Math.Min(MathF.Abs(N.Quaternion.Dot(from.q, to.q)), 1)) * 180 / MathF.PI;
        return angle <= maxDegreesDelta ? to : new Quaternion(N.Quaternion.Slerp(from.q, to.q, maxDegreesDelta / angle));
    }
}
