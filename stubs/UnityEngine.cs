// A plain stand-in for the Unity engine, no physics step and no rendering: only the members called here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class SerializeField : Attribute { }
public class Space : Attribute { }
public enum ForceMode { Acceleration }

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 one => new(1, 1, 1);
    /// <summary>
    /// Here a zero vector gives NaN components, whereas Unity's normalized returns the zero vector.
    /// </summary>
    public Vector3 normalized => this * (1 / MathF.Sqrt(x * x + y * y + z * z));
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    public Vector3 eulerAngles;
    /// <summary>
    /// The angles are kept as given, whereas Unity's eulerAngles comes back within 0 to 360.
    /// </summary>
    public static Quaternion Euler(Vector3 euler) => new() { eulerAngles = euler };
}

public static class Random
{
    static readonly System.Random rng = new();
    public static float value => (float)rng.NextDouble();
    /// <summary>
    /// The max is never reached, because NextDouble stays below 1, whereas Unity's float Range can
    /// return max.
    /// </summary>
    public static float Range(float min, float max) => min + value * (max - min);
}

public static class Time { public static float deltaTime; }
public static class Mathf { public const float Epsilon = float.Epsilon; }

public static class Application
{
    internal const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    public static bool isPlaying;
    public static void Quit() => isPlaying = false;

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        var behaviours = SceneManager.objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        foreach (var b in behaviours.Where(b => !b.started)) { b.started = true; b.GetType().GetMethod("Start", All)?.Invoke(b, null); }
        foreach (var b in behaviours) b.GetType().GetMethod("Update", All)?.Invoke(b, null);
    }
}

public class Object
{
    // Fields that point at the original's components point at the copy's.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject { transform = { position = position, rotation = rotation } };
        foreach (var c in original.components) { var k = (Component)c.MemberwiseClone(); k.gameObject = copy; copy.components.Add(k); }
        foreach (var k in copy.components)
            foreach (var f in k.GetType().GetFields(Application.All))
                if (f.GetValue(k) is Component r && original.components.IndexOf(r) is int i && i >= 0) f.SetValue(k, copy.components[i]);
        SceneManager.objects.Add(copy);
        return copy;
    }
}

public class GameObject : Object
{
    public readonly Transform transform = new();
    public readonly List<Component> components = new();
    public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
}

public class Transform { public Vector3 position; public Quaternion rotation; }

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
}

public class MonoBehaviour : Component { internal bool started; }

public class Rigidbody : Component
{
    public Vector3 velocity;
    public void AddForce(Vector3 force, ForceMode mode) => velocity -= force * -Time.deltaTime; // Acceleration: mass ignored
}
