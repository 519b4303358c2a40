// Stand-in for the Unity engine: objects, behaviours, the frame loop, coroutines, input, values and the host's hooks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public string name;
    /// <summary>
    /// Only a null check here, whereas Unity also treats a destroyed object as false.
    /// </summary>
    public static implicit operator bool(Object o) => o is not null;
    public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
    public static T[] FindObjectsOfType<T>() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
}

public class GameObject : Object
{
    public int layer;
    public bool activeSelf = true;
    public Transform transform;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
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

public class MonoBehaviour : Component
{
    internal bool started;
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    float angle;

    float worldAngle => angle + (parent ? parent.worldAngle : 0);
    public Vector3 eulerAngles => new Vector3(0, 0, (worldAngle % 360 + 360) % 360);
    public Quaternion rotation { set => angle = value.z - (parent ? parent.worldAngle : 0); }

    public Vector3 position
    {
        get => parent ? parent.position + Turn(parent.worldAngle, localPosition) : localPosition;
        set => localPosition = parent ? Turn(-parent.worldAngle, value - parent.position) : value;
    }

    /// <summary>
    /// Only the z angle is kept, and the x and y angles and the space argument are ignored, whereas
    /// Unity turns about all three axes.
    /// </summary>
    public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) => angle += zAngle;

    public void RotateAround(Vector3 point, Vector3 axis, float degrees)
    {
        position = point + Turn(degrees * axis.z, position - point);
        angle += degrees * axis.z;
    }

    static Vector3 Turn(float degrees, Vector3 v)
    {
        float c = Mathf.Cos(degrees * Mathf.Deg2Rad), s = Mathf.Sin(degrees * Mathf.Deg2Rad);
        return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
    }
}

public class SerializeField : Attribute
{
}

public class WaitForSeconds
{
    internal float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Engine
{
    public static List<GameObject> objects = new();
    public static Action<string> build;
    public static string scene;
    static List<(float at, IEnumerator routine)> routines = new();
    static Collider2D dragged;

    public static void Load(string name)
    {
        objects.Clear();
        routines.Clear();
        scene = name;
        build(name);
    }

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            routines.Add((Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? Time.deltaTime), routine));
        }
    }

    public static void Frame()
    {
        Time.time += Time.deltaTime;
        List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        List<MonoBehaviour> starting = behaviours.Where(b => !b.started && b.gameObject.activeInHierarchy).ToList();
        starting.ForEach(b => b.started = true);
        Send(starting, "Start");
        foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>().Where(b => (b.constraints & RigidbodyConstraints2D.FreezePosition) == 0))
        {
            body.transform.position += Time.deltaTime * body.velocity;
            body.transform.Rotate(0, 0, body.angularVelocity * Time.deltaTime, Space.Self);
        }
        Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
        foreach (Collider2D trigger in colliders.Where(c => c.isTrigger))
        {
            List<Collider2D> touching = colliders.Where(c => c != trigger && trigger.Overlaps(c.transform.position, c.size)).ToList();
            foreach (Collider2D other in touching.Except(trigger.touching))
            {
                // Only the trigger's own object gets OnTriggerEnter2D, and no exit or stay message
                // is sent. Unity also notifies the other object.
                Send(trigger.gameObject.components, "OnTriggerEnter2D", other);
            }
            trigger.touching = touching;
        }
        if (Input.GetButtonDown("Mouse"))
        {
            dragged = colliders.FirstOrDefault(c => c.Overlaps(Camera.main.ScreenToWorldPoint(Input.mousePosition), new Vector2(0, 0)));
        }
        if (Input.GetAxis("Mouse") != 0 && dragged)
        {
            Send(dragged.gameObject.components, "OnMouseDrag");
        }
        Send(behaviours.Where(b => b.started && b.gameObject.activeInHierarchy), "Update");
        foreach (var due in routines.Where(r => r.at <= Time.time).ToList())
        {
            routines.Remove(due);
            Resume(due.routine);
        }
        Input.last = new(Input.axes);
        if (SceneManager.next != null)
        {
            Load(SceneManager.next);
            SceneManager.next = null;
        }
    }

    static void Send(IEnumerable<Component> targets, string message, params object[] args)
    {
        foreach (MonoBehaviour b in targets.OfType<MonoBehaviour>())
        {
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
        }
    }
}

public static class Time
{
    /// <summary>
    /// Every frame lasts exactly 1/60 s here, whereas Unity measures deltaTime for each frame.
    /// </summary>
    public static float deltaTime = 1 / 60f, time;
}

public static class Input
{
    public static Dictionary<string, float> axes = new();
    internal static Dictionary<string, float> last = new();
    public static Vector3 mousePosition;
    /// <summary>
    /// Values come back raw and an unset name gives 0, whereas Unity smooths axes and throws for a
    /// name not set up in its input manager.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetButtonDown(string buttonName) => GetAxis(buttonName) != 0 && last.GetValueOrDefault(buttonName) == 0;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);

    /// <summary>
    /// Draws nothing, unlike Unity, which shows the ray in the Scene view.
    /// </summary>
    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
    {
    }
}

public static class Application
{
    public static bool hasQuit;
    public static void Quit() => hasQuit = true;
}

public class Camera : Component
{
    public static Camera main => FindObjectOfType<Camera>();
    /// <summary>
    /// Uses a fixed 100 pixels per unit around screen point (400, 300) with no projection, unlike
    /// Unity, which projects through the camera.
    /// </summary>
    public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + new Vector3((position.x - 400) / 100, (position.y - 300) / 100, position.z);
}

public class Animation : Component
{
    public bool isPlaying;
    /// <summary>
    /// Only raises a flag that is never cleared, whereas Unity plays a clip and stops when it ends.
    /// </summary>
    public void Play() => isPlaying = true;
}

public class Sprite : Object
{
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
    public Color color = Color.white;
}

public record struct Vector2(float x, float y)
{
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static Vector2 operator *(float d, Vector2 v) => new Vector2(d * v.x, d * v.y);
    public override string ToString() => $"({x:F2}, {y:F2})";

    public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
    {
        float dx = target.x - current.x, dy = target.y - current.y, distance = MathF.Sqrt(dx * dx + dy * dy);
        return distance <= maxDistanceDelta ? target : new Vector2(current.x + dx / distance * maxDistanceDelta, current.y + dy / distance * maxDistanceDelta);
    }
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    public float z;
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { z = z };
}

public enum Space
{
    Self
}

public static class Mathf
{
    public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
    public static float Abs(float f) => MathF.Abs(f);
    public static float Cos(float f) => MathF.Cos(f);
    public static float Sin(float f) => MathF.Sin(f);
}

public static class Random
{
    static readonly System.Random random = new();
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
}

public record struct Color(float r, float g, float b, float a)
{
    public static Color green => new Color(0, 1, 0, 1);
    public static Color white => new Color(1, 1, 1, 1);
    public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
}
