// Stand-in for the Unity engine: objects, components, the frame loop, input, renderers and sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public static void Destroy(Object obj, float t = 0f)
    {
        // Only GameObjects can be destroyed here and a component fails the cast, unlike Unity,
        // which removes just that component; the object goes at the end of the frame the delay
        // rounds to.
        var go = (GameObject)obj;
        go.dies = Math.Min(go.dies, Engine.frame + Engine.Frames(t));
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var go = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
        (go.transform.position, go.transform.rotation) = (position, rotation);
        go.components.AddRange(original.components.Skip(1).Select(c => (Component)c.MemberwiseClone()));
        go.components.ForEach(c => c.gameObject = go);
        return go;
    }

    public static T[] FindObjectsOfType<T>() => Engine.objects.SelectMany(o => o.components).OfType<T>().ToArray();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;

    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        Engine.invokes.Add((this, methodName, Engine.frame + Engine.Frames(time), Engine.Frames(repeatRate)));

    internal void Send(string message, params object[] args) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class GameObject : Object
{
    public string name, tag = "Untagged";
    public int layer;
    public Transform transform;
    internal List<Component> components = new();
    internal int dies = int.MaxValue;

    // A prefab is kept out of the scene and the frame loop; Instantiate makes live copies of it.
    public GameObject(string name, bool prefab = false)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        if (!prefab) Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag);
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 forward => rotation * new Vector3(0, 0, 1);
    public void Translate(Vector3 translation) => position += rotation * translation;
}

public static class Input
{
    public static Dictionary<string, float> axes = new();
    public static Vector3 mousePosition;
    public static bool[] mouseButtons = new bool[3];
    static bool[] lastFrame = new bool[3];

    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetMouseButton(int button) => mouseButtons[button];
    public static bool GetMouseButtonDown(int button) => mouseButtons[button] && !lastFrame[button];
    internal static void EndFrame() => mouseButtons.CopyTo(lastFrame, 0);
}

public class Material : Object
{
    public Color color = Color.white;
}

public class Renderer : Component
{
    Material own;
    public Material material => own ??= new Material();
}

// There is no sound device here: Play only notes that it played.
public class AudioSource : Behaviour
{
    public bool isPlaying;
    public void Play() => isPlaying = true;
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.02 s, unlike Unity, where deltaTime is the time the last frame took.
    /// </summary>
    public const float deltaTime = 0.02f;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

// The engine's loop: one call of Frame is one fixed frame of Time.deltaTime.
public static class Engine
{
    internal static List<GameObject> objects = new();
    internal static List<(MonoBehaviour, string, int, int)> invokes = new();
    internal static int frame;
    internal static string scene;

    internal static int Frames(float seconds) => (int)Math.Round(seconds / Time.deltaTime);

    public static void Run(float seconds)
    {
        for (int i = Math.Max(1, Frames(seconds)); i > 0; i--) Frame();
    }

    public static void Frame()
    {
        var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
        foreach (var b in behaviours.Where(b => b.enabled && !b.started))
        {
            b.started = true;
            b.Send("Start");
        }
        // FixedUpdate runs exactly once per frame here, unlike Unity, which may run it zero or
        // several times per rendered frame.
        foreach (var b in behaviours.Where(b => b.enabled && b.started)) b.Send("FixedUpdate");
        Physics.Step();
        foreach (var b in behaviours.Where(b => b.enabled && b.started)) b.Send("Update");

        foreach (var (target, method, first, rate) in invokes.ToList())
            if (frame >= first && (frame - first) % rate == 0) target.Send(method);
        objects.RemoveAll(o => o.dies <= frame);
        invokes.RemoveAll(i => !objects.Contains(i.Item1.gameObject));
        if (scene != null)
        {
            objects.Clear();
            invokes.Clear();
            SceneManager.scenes[scene]();
            scene = null;
        }
        Input.EndFrame();
        frame++;
    }
}
