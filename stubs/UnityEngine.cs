// A plain stand-in for the Unity engine: the members that src/ calls, in 2D (rotations turn about z;
// parent is a plain link), and Engine.frame, which plays one frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public record struct Vector2(float x, float y);

public record struct Vector3(float x, float y, float z) {
    public static Vector3 down => new Vector3(0, -1, 0);
    float length => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => length > 1e-5f ? this * (1 / length) : default;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

public struct Quaternion {
    float degrees;
    /// <summary>
    /// Only z is kept and x and y are ignored, unlike Unity, whose Euler turns about all three
    /// axes.
    /// </summary>
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { degrees = z };
    public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
    public static Vector3 operator *(Quaternion q, Vector3 v) {
        float radians = q.degrees * MathF.PI / 180, cos = MathF.Cos(radians), sin = MathF.Sin(radians);
        return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
    }
}

public static class Mathf {
    public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    public static int RoundToInt(float f) => (int)Math.Round(f);
}

public static class Time { public static float time, deltaTime, timeSinceLevelLoad; }

public static class Random {
    static System.Random source = new();
    public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
}

public enum KeyCode { Space = 32 }

public static class Input {
    public static Dictionary<string, float> axes = new();
    public static HashSet<KeyCode> keysDown = new();
    public static float GetAxisRaw(string axisName) => axes[axisName];
    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
}

public class Object {
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
        var copy = new GameObject { tag = original.tag };
        var t = copy.transform;
        (t.position, t.rotation, t.localScale) = (position, rotation, original.transform.localScale);
        foreach (var component in original.components.Skip(1)) copy.add(component.clone());
        return copy;
    }
    /// <summary>
    /// Only a GameObject is ever removed here, so destroying a component does nothing, unlike
    /// Unity, which removes the component.
    /// </summary>
    public static void Destroy(Object obj) => Engine.doomed.Add(obj);
    public static T FindObjectOfType<T>() where T : Object => Engine.live<T>().FirstOrDefault();
}

public class GameObject : Object {
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    internal List<Component> components = new();
    public Transform transform => (Transform)components[0];
    public GameObject() { add(new Transform()); Engine.objects.Add(this); }
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component, new() => (T)add(new T());
    internal Component add(Component component) { component.gameObject = this; components.Add(component); return component; }
}

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    internal Component clone() => (Component)MemberwiseClone();
}

public class Transform : Component {
    public Vector3 position, localScale = new Vector3(1, 1, 1);
    public Quaternion rotation;
    public Transform parent;
    public void Translate(Vector3 translation) => position += rotation * translation;
}

public class Camera : Component {
    public float orthographicSize, aspect;
    /// <summary>
    /// Any live camera is returned here, unlike Unity, which returns the camera tagged MainCamera.
    /// </summary>
    public static Camera main => FindObjectOfType<Camera>();
}

public class Collider2D : Component { }

public class MonoBehaviour : Component {
    internal bool started;
    /// <summary>
    /// Only non-public methods are found, so a public Start or Update is never called, unlike
    /// Unity.
    /// </summary>
    internal void send(string message, params object[] args) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, args);
}

public static class Engine {
    public static List<GameObject> objects = new();
    internal static List<Object> doomed = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();

    internal static List<T> live<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();

    static bool overlap(Transform a, Transform b) =>
        Math.Abs(a.position.x - b.position.x) * 2 < a.localScale.x + b.localScale.x &&
        Math.Abs(a.position.y - b.position.y) * 2 < a.localScale.y + b.localScale.y;

    public static void frame(float deltaTime) {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        Time.timeSinceLevelLoad += deltaTime;
        var scripts = live<MonoBehaviour>();
        foreach (var script in scripts.Where(s => !s.started)) {
            script.started = true;
            script.send("Start");
        }
        var colliders = live<Collider2D>();
        var now = new HashSet<(Collider2D, Collider2D)>();
        // Any two overlapping colliders trigger here, as boxes of localScale that ignore rotation,
        // unlike Unity, which needs a trigger collider and a Rigidbody2D.
        foreach (var a in colliders)
            foreach (var b in colliders)
                if (a != b && overlap(a.transform, b.transform) && now.Add((a, b)) && !touching.Contains((a, b)))
                    foreach (var script in a.gameObject.components.OfType<MonoBehaviour>()) script.send("OnTriggerEnter2D", b);
        touching = now;
        foreach (var script in scripts) script.send("Update");
        foreach (var obj in doomed) objects.Remove(obj as GameObject);
        doomed.Clear();
        Input.keysDown.Clear();
        if (SceneManager.loading is int index) {
            SceneManager.loading = null;
            objects.Clear();
            Time.timeSinceLevelLoad = 0;
            SceneManager.scenes[index]();
        }
    }
}
