// A stand-in for the Unity engine, which is not to be had here: objects, components and the frames
// that drive them, with only the members the scripts, the start and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }

    // Carried out at the end of the frame.
    public static void Destroy(Object obj) => Engine.destroyed.Add(obj);

    /// <summary>
    /// Unlike Unity, which copies the original's field values into the clone, this stub gives the
    /// clone new components with default values, so a cloned Text starts with no text.
    /// </summary>
    public static GameObject Instantiate(GameObject original) => Copy(original, original.name + "(Clone)");

    // Fresh components of the same types, children included.
    static GameObject Copy(GameObject original, string name)
    {
        GameObject copy = new GameObject(name);
        copy.SetActive(original.activeSelf);
        foreach (Component component in original.components.Skip(1))
            copy.AddComponent(component.GetType());
        foreach (Transform child in original.transform)
            Copy(child.gameObject, child.name).transform.SetParent(copy.transform, false);
        return copy;
    }

    public static T[] FindObjectsOfType<T>() where T : Component =>
        Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<RectTransform>();
        Engine.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    internal Component AddComponent(Type type)
    {
        Component component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        // Awake runs at once here, even on an inactive object; Unity waits until the object first
        // becomes active.
        Engine.Call(component, "Awake");
        return component;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    // The object itself first, then its children, depth first; active objects only, unless includeInactive.
    public T GetComponentInChildren<T>(bool includeInactive = false) where T : Component
    {
        if (!includeInactive && !activeInHierarchy)
            return null;
        return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>(includeInactive)).FirstOrDefault(c => c != null);
    }

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    // Leaves its parent and the scene, children included.
    internal void Remove()
    {
        transform.SetParent(null, false);
        Engine.objects.Remove(this);
        foreach (Transform child in transform)
            child.gameObject.Remove();
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) where T : Component => gameObject.GetComponentInChildren<T>(includeInactive);
}

public class Transform : Component, IEnumerable
{
    internal readonly List<Transform> children = new List<Transform>();
    public Transform parent { get; private set; }

    /// <summary>
    /// worldPositionStays is ignored here, as the stub keeps no positions to adjust.
    /// </summary>
    public void SetParent(Transform parent, bool worldPositionStays)
    {
        this.parent?.children.Remove(this);
        this.parent = parent;
        parent?.children.Add(this);
    }

    public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
}

public class RectTransform : Transform
{
    public Vector2 offsetMin { get; set; }
    public Vector2 offsetMax { get; set; }
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }
}

public class MonoBehaviour : Component
{
    internal bool started;

    /// <summary>
    /// Times are rounded here to whole frames of a tenth of a second, where Unity counts them in
    /// game seconds.
    /// </summary>
    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        Engine.repeats.Add(new Engine.Repeat { target = this, method = methodName, due = Engine.frameCount + Engine.Frames(time), every = Engine.Frames(repeatRate) });

    public bool IsInvoking(string methodName) => Engine.repeats.Any(r => r.target == this && r.method == methodName);
}

[AttributeUsage(AttributeTargets.Field)]
public class SerializeField : Attribute
{
}

// The engine's loop, which the start drives: a frame is a tenth of a second of game time.
public static class Engine
{
    internal class Repeat
    {
        public MonoBehaviour target;
        public string method;
        public int due, every;
    }

    public const float frameTime = 0.1f;
    public static int frameCount { get; private set; }
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Object> destroyed = new List<Object>();
    internal static readonly List<Repeat> repeats = new List<Repeat>();

    public static int Frames(float seconds) => (int)Math.Round(seconds / frameTime);

    // A new run: no objects, timers, nor anything quit or opened.
    public static void Reset()
    {
        objects.Clear();
        destroyed.Clear();
        repeats.Clear();
        frameCount = 0;
        Application.hasQuit = false;
        Application.openedURL = null;
    }

    public static void Frame()
    {
        List<Component> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
        foreach (MonoBehaviour behaviour in live.OfType<MonoBehaviour>().Where(b => !b.started))
        {
            behaviour.started = true;
            Call(behaviour, "Start");
        }
        foreach (MonoBehaviour behaviour in live.OfType<MonoBehaviour>())
            Call(behaviour, "Update");
        foreach (Repeat repeat in repeats.Where(r => r.due <= frameCount).ToList())
        {
            repeat.due += repeat.every;
            Call(repeat.target, repeat.method);
        }
        foreach (Animator animator in live.OfType<Animator>())
            animator.Tick();
        foreach (Object obj in destroyed)
        {
            (obj as GameObject)?.Remove();
            (obj as WebCamTexture)?.Stop();
        }
        destroyed.Clear();
        frameCount++;
    }

    // Unity finds these methods by name, private ones included.
    internal static void Call(object target, string method) =>
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
}
