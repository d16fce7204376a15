// Stand-in for the Unity engine (not Unity's code): only the members this game's scripts call, and what the
// console host needs to build scenes and run frames in Unity's order. Colliders are boxes of a given size.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    public static List<GameObject> objects = new List<GameObject>();
    public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    public static string scene, pending;
    public static AsyncOperation loading;
    internal static List<Coroutine> coroutines = new List<Coroutine>();
    internal static HashSet<GameObject> destroyed = new HashSet<GameObject>();
    static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
    static int frame;

    internal static IEnumerable<T> All<T>() => objects.SelectMany(o => o.components).OfType<T>();

    public static void Frame()
    {
        Time.time = ++frame * Time.deltaTime;
        var behaviours = All<MonoBehaviour>().Where(b => b.enabled).ToList();
        foreach (var behaviour in behaviours.Where(b => !b.started))
        {
            behaviour.started = true;
            behaviour.Send("Start");
        }
        behaviours.ForEach(b => b.Send("Update"));
        foreach (var coroutine in coroutines.Where(c => Time.time + 0.001f >= c.wake && !(c.routine.Current is Coroutine { done: false })).ToList())
        {
            Step(coroutine);
        }
        Physics();
        destroyed.ToList().ForEach(Remove);
        destroyed.Clear();
        if (pending != null)
        {
            objects.ToList().ForEach(Remove);
            scene = pending;
            pending = null;
            scenes[scene]();
            objects.ToList().ForEach(Awake);
            SceneManager.sceneLoaded?.Invoke(new Scene(), LoadSceneMode.Single);
            loading.isDone = true;
        }
        Input.down = null;
    }

    internal static void Step(Coroutine coroutine)
    {
        coroutine.done = !coroutine.routine.MoveNext();
        coroutine.wake = Time.time + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime / 2);
        if (coroutine.done)
        {
            coroutines.Remove(coroutine);
        }
    }

    internal static void Awake(GameObject o)
    {
        foreach (var behaviour in o.components.OfType<MonoBehaviour>().ToList())
        {
            behaviour.Send("Awake");
            behaviour.Send("OnEnable");
        }
    }

    static void Remove(GameObject o)
    {
        if (objects.Remove(o))
        {
            o.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList().ForEach(b => b.Send("OnDisable"));
            coroutines.RemoveAll(c => c.owner.gameObject == o);
        }
    }

    // Bodies fall and rest on solid colliders; a trigger overlap tells both objects on the frame it begins.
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
        var now = new HashSet<(Collider2D, Collider2D)>();
        for (var i = 0; i < colliders.Count; i++)
        {
            var a = colliders[i];
            foreach (var b in colliders.Skip(i + 1).Where(b => (a.isTrigger || b.isTrigger) && Overlap(a, b, 0) && now.Add((a, b)) && !touching.Contains((a, b))).ToList())
            {
                Send(a, b);
                Send(b, a);
            }
        }
        touching = now;
    }

    static void Send(Collider2D to, Collider2D other)
    {
        to.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Send("OnTriggerEnter2D", other));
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

    public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);

    public static T FindObjectOfType<T>() => Engine.All<T>().FirstOrDefault();

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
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
    public List<Component> components = new List<Component>();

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
    internal bool started;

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
            Send(methodName);
            yield return new WaitForSeconds(repeatRate);
        }
    }

    internal void Send(string message, params object[] args)
    {
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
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

    public void Translate(Vector3 translation) => position = position + translation;
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;

    public bool IsTouchingLayers() => Engine.All<Collider2D>().Any(c => c != GetComponent<Collider2D>() && Engine.Overlap(GetComponent<Collider2D>(), c, 0.01f));
}

public class Collider2D : Component
{
    public Vector2 size = new Vector2(1, 1);
    public bool isTrigger;
}

public class Renderer : Component
{
    public Material material = new Material();
}

public class Material
{
    public Color color;
}

public class Camera : Component
{
    public static Camera main => FindObjectOfType<Camera>();
}

public class Canvas
{
    public string sortingLayerName;
    public int sortingOrder;
}

// Stands in for the speakers: each sound played is kept by its object's name until the host prints it.
public class AudioSource : Component
{
    public static List<string> played = new List<string>();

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

    public static Vector2 down => new Vector2(0, -1);

    public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);

    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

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

// Set by the console host: the Horizontal axis held, and the key or button pressed this frame.
public static class Input
{
    public static float axis;
    public static string down;

    public static float GetAxis(string axisName) => axis;

    public static bool GetKeyDown(KeyCode key) => down == key.ToString();

    public static bool GetButtonDown(string buttonName) => down == buttonName;
}

public static class Time
{
    public static float time, deltaTime = 0.02f;
}

// Seeded, so that a played run always turns out the same.
public static class Random
{
    static System.Random random = new System.Random(1);

    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

// Keeps every value as a float, for the run only.
public static class PlayerPrefs
{
    static Dictionary<string, float> values = new Dictionary<string, float>();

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
