// Stand-in for the Unity engine, not Unity's code: what the scripts call, and frames in Unity's order for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    public static List<GameObject> objects = new();
    public static Dictionary<string, Action> scenes = new();
    public static string scene, pending;
    public static AsyncOperation loading;
    internal static List<Coroutine> coroutines = new();
    internal static HashSet<GameObject> destroyed = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();
    static HashSet<MonoBehaviour> started = new();
    static int frame;

    internal static IEnumerable<T> All<T>() => objects.SelectMany(o => o.components).OfType<T>();

    public static void Frame()
    {
        Time.time = ++frame * Time.deltaTime;
        var behaviours = All<MonoBehaviour>().Where(b => b.enabled).ToList();
        behaviours.Where(started.Add).ToList().ForEach(b => Send(b, "Start"));
        behaviours.ForEach(b => Send(b, "Update"));
        coroutines.Where(c => Time.time + 0.001f >= c.wake && !(c.routine.Current is Coroutine { done: false })).ToList().ForEach(Step);
        // Physics runs after Update and coroutines here, whereas Unity steps physics before
        // Update.
        Physics();
        destroyed.ToList().ForEach(Remove);
        destroyed.Clear();
        if (pending != null)
        {
            objects.ToList().ForEach(Remove);
            started.Clear();
            scenes[scene = pending]();
            pending = null;
            objects.ToList().ForEach(Awake);
            SceneManager.sceneLoaded?.Invoke(new Scene(), LoadSceneMode.Single);
            loading.isDone = true;
        }
    }

    internal static void Step(Coroutine coroutine)
    {
        coroutine.done = !coroutine.routine.MoveNext();
        coroutine.wake = Time.time + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime / 2);
    }

    internal static void Awake(GameObject o)
    {
        Tell(o, "Awake");
        Tell(o, "OnEnable");
    }

    static void Remove(GameObject o)
    {
        objects.Remove(o);
        // Only OnDisable is sent here; Unity also sends OnDestroy.
        Tell(o, "OnDisable");
        coroutines.RemoveAll(c => c.owner.gameObject == o);
    }

    static void Tell(GameObject o, string message, params object[] args) => o.components.OfType<MonoBehaviour>().ToList().ForEach(b => Send(b, message, args));

    internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
    {
        behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
    }

    static void Physics()
    {
        var colliders = All<Collider2D>().ToList();
        foreach (var body in All<Rigidbody2D>().ToList())
        {
            var own = body.GetComponent<Collider2D>();
            body.velocity.y -= 9.81f * Time.deltaTime;
            body.transform.Translate(body.velocity * Time.deltaTime);
            foreach (var other in colliders.Where(c => c != own && !c.isTrigger && !own.isTrigger && body.velocity.y <= 0 && Overlap(own, c, 0)))
            {
                body.transform.position.y = other.transform.position.y + (own.size.y + other.size.y) / 2;
                body.velocity.y = 0;
            }
        }
        // Trigger pairs need no Rigidbody2D here, and only OnTriggerEnter2D is sent. Unity
        // requires a Rigidbody2D on one side and also sends stay and exit messages.
        var now = colliders.SelectMany(a => colliders.Where(b => a != b && (a.isTrigger || b.isTrigger) && Overlap(a, b, 0)).Select(b => (a, b))).ToHashSet();
        foreach (var (a, b) in now.Except(touching))
        {
            Tell(a.gameObject, "OnTriggerEnter2D", b);
        }
        touching = now;
    }

    internal static bool Overlap(Collider2D a, Collider2D b, float margin)
    {
        Vector3 p = a.transform.position, q = b.transform.position;
        return Math.Abs(p.x - q.x) < (a.size.x + b.size.x) / 2 + margin && Math.Abs(p.y - q.y) < (a.size.y + b.size.y) / 2 + margin;
    }
}

public class Object
{
    public string name;

    /// <summary>
    /// Takes only GameObjects: a component fails the cast here, while Unity would destroy just that
    /// component.
    /// </summary>
    public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);

    public static T FindObjectOfType<T>() => Engine.All<T>().FirstOrDefault();

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // The copy keeps the original's name and the rotation is ignored; Unity appends (Clone) to
        // the name and applies the rotation.
        var copy = (GameObject)original.MemberwiseClone();
        copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
        copy.components.ForEach(c => c.gameObject = copy);
        copy.transform.position = position;
        Engine.objects.Add(copy);
        Engine.Awake(copy);
        return copy;
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public Transform transform => GetComponent<Transform>();

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    /// <summary>
    /// An undefined tag gives null here; Unity throws.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class MonoBehaviour : Component
{
    public bool enabled = true;

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var coroutine = new Coroutine { owner = this, routine = routine };
        Engine.coroutines.Add(coroutine);
        Engine.Step(coroutine);
        return coroutine;
    }

    public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Repeat(methodName, time, repeatRate));

    IEnumerator Repeat(string methodName, float time, float repeatRate)
    {
        yield return new WaitForSeconds(time);
        while (true)
        {
            Engine.Send(this, methodName);
            yield return new WaitForSeconds(repeatRate);
        }
    }
}

public class Coroutine
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal float wake;
    internal bool done;
}

public class Transform : Component
{
    public Vector3 position;

    public void Translate(Vector3 translation) => position = new Vector3(position.x + translation.x, position.y + translation.y, position.z);
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;

    public bool IsTouchingLayers() => Engine.All<Collider2D>().Any(c => c != GetComponent<Collider2D>() && Engine.Overlap(GetComponent<Collider2D>(), c, 0.01f));
}

public class Collider2D : Component
{
    public Vector2 size;
    public bool isTrigger;
}

public class Renderer : Component
{
    public Material material = new();
}

public class Material
{
    public Color color;
}

public class Camera : Component
{
    /// <summary>
    /// Takes the first Camera found, whatever its tag; Unity's Camera.main needs the MainCamera
    /// tag.
    /// </summary>
    public static Camera main => FindObjectOfType<Camera>();
}

public class Canvas
{
    public string sortingLayerName;
    public int sortingOrder;
}

// Keeps the sounds played until the host prints them.
public class AudioSource : Component
{
    public static List<string> played = new();

    public void Play() => played.Add(gameObject.name);
}

public class AudioClip : Object
{
}

public class RangeAttribute(float min, float max) : Attribute
{
    public float min = min, max = max;
}

public class HideInInspector : Attribute
{
}

public struct Vector2(float x, float y)
{
    public float x = x, y = y;

    public static Vector2 down => new(0, -1);

    public static Vector2 operator *(Vector2 v, float f) => new(v.x * f, v.y * f);

    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;

    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);

    public override string ToString() => FormattableString.Invariant($"({x:0.0}, {y:0.0}, {z:0.0})");
}

public struct Quaternion
{
    public static Quaternion identity;
}

public struct Color
{
    public float r, g, b, a;

    public static Color blue => new Color { b = 1, a = 1 };
}

public enum KeyCode
{
    UpArrow
}

public static class Input
{
    public static float axis;
    public static string down;

    /// <summary>
    /// Every axis name reads the same value with no smoothing here, unlike Unity.
    /// </summary>
    public static float GetAxis(string axisName) => axis;

    public static bool GetKeyDown(KeyCode key) => down == key.ToString();

    public static bool GetButtonDown(string buttonName) => down == buttonName;
}

public static class Time
{
    /// <summary>
    /// A fixed step here; in Unity, deltaTime varies from frame to frame.
    /// </summary>
    public static float time, deltaTime = 0.02f;
}

// Seeded: a played run always turns out the same.
public static class Random
{
    static System.Random random = new(1);

    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class PlayerPrefs
{
    /// <summary>
    /// Kept in memory only for the life of the process; Unity persists these values between runs.
    /// </summary>
    static Dictionary<string, float> values = new();

    public static float GetFloat(string key, float defaultValue) => values.GetValueOrDefault(key, defaultValue);

    public static void SetFloat(string key, float value) => values[key] = value;

    public static void SetInt(string key, int value) => values[key] = value;
}

public static class Application
{
    public static bool hasQuit;

    public static void Quit() => hasQuit = true;
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);

    public static void LogError(object message) => Log(message);
}

public class WaitForSeconds(float seconds)
{
    public float seconds = seconds;
}

public class AsyncOperation
{
    public bool isDone;
}
