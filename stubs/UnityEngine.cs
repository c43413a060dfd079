// Stand-in for the Unity engine, which these machines lack: it runs the scripts in src/ frame by frame
// (their messages, coroutines, triggers, scenes and input), with only the members that src/ and the start call.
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

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name) { tag = original.tag, transform = { position = position, rotation = rotation } };
        foreach (var component in original.components) copy.components.Add(component.CopyTo(copy));
        Engine.objects.Add(copy);
        return copy;
    }
}

public class GameObject : Object
{
    public string name, tag;
    public Transform transform = new Transform();
    internal List<Component> components = new List<Component>();

    public GameObject(string name) => this.name = name;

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

    internal Component CopyTo(GameObject copy)
    {
        var component = (Component)MemberwiseClone();
        component.gameObject = copy;
        return component;
    }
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
        touching.Clear();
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

        Scripts().Where(started.Contains).ToList().ForEach(s => s.Send("Update"));
        var due = coroutines.Where(c => c.at <= time).ToList();
        coroutines.RemoveAll(due.Contains);
        due.ForEach(c => Run(c.routine));
        Scripts().Where(started.Contains).ToList().ForEach(s => s.Send("LateUpdate"));
        objects.RemoveAll(destroyed.Contains);
        destroyed.Clear();
        if (load is int buildIndex) Load(buildIndex);
    }
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Time
{
    public static float deltaTime => 1f / 16;
}

public static class Input
{
    public static Dictionary<string, float> axes = new() { ["Horizontal"] = 0, ["Vertical"] = 0 };
    public static Vector3 mousePosition;

    public static float GetAxis(string axisName) => axes[axisName];
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Application
{
    public static bool hasQuit;

    public static void Quit() => hasQuit = true;
}

public class SerializeField : Attribute { }

public class RangeAttribute : Attribute
{
    public RangeAttribute(float min, float max) { }
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";

    // The direction turns through the angle between a and b by t; the length goes from one to the other.
    public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
    {
        t = Math.Clamp(t, 0, 1);
        N.Vector3 u = new(a.x, a.y, a.z), v = new(b.x, b.y, b.z);
        float la = u.Length(), lb = v.Length();
        float angle = MathF.Acos(Math.Clamp(N.Vector3.Dot(u, v) / (la * lb), -1, 1));
        // No plane to turn in (a zero or parallel vector): a straight line.
        if (!(MathF.Sin(angle) > 1e-5f)) return a + (b - a) * t;
        var r = (u / la * MathF.Sin((1 - t) * angle) + v / lb * MathF.Sin(t * angle)) / MathF.Sin(angle) * (la + (lb - la) * t);
        return new Vector3(r.X, r.Y, r.Z);
    }
}

public struct Quaternion
{
    N.Quaternion q;

    Quaternion(N.Quaternion q) => this.q = q;

    public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

    // Z forward, Y up: turn about Y to the heading, then tilt about X to the slope.
    public static Quaternion LookRotation(Vector3 forward) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(
        MathF.Atan2(forward.x, forward.z), -MathF.Atan2(forward.y, MathF.Sqrt(forward.x * forward.x + forward.z * forward.z)), 0));

    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
    {
        float angle = 2 * MathF.Acos(Math.Min(MathF.Abs(N.Quaternion.Dot(from.q, to.q)), 1)) * 180 / MathF.PI;
        return angle <= maxDegreesDelta ? to : new Quaternion(N.Quaternion.Slerp(from.q, to.q, maxDegreesDelta / angle));
    }
}
