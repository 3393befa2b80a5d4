// The Unity engine's plain stand-in: only what src/ and example/ call. It draws, plays and
// simulates nothing, and keeps what the scripts ask of it to be read back.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
    {
        GameObject copy = new GameObject { tag = original.tag };
        // Unity's Instantiate also clones the child objects, while this stub copies only the
        // components, each as a shallow copy.
        original.components.ForEach(component => copy.Attach((Component)component.MemberwiseClone()));
        copy.transform.position = position;
        copy.transform.SetParent(parent);
        return copy;
    }

    /// <summary>
    /// Unity destroys the object at the end of the frame, while this stub only detaches it from its
    /// parent.
    /// </summary>
    public static void Destroy(GameObject obj) => obj.transform.SetParent(null);
}

public class GameObject
{
    public string tag;
    public bool activeSelf = true;
    public Transform transform;
    internal List<Component> components = new();

    public GameObject() => transform = new Transform { gameObject = this };
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new() => Attach(new T());

    internal T Attach<T>(T component) where T : Component
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    /// <summary>
    /// A method that no component has is skipped silently here, while Unity by default logs an
    /// error when no receiver is found.
    /// </summary>
    public void SendMessage(string methodName, object value = null) => components.ForEach(component => component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(component, value == null ? null : new[] { value }));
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
}

public class Transform : Component
{
    public Vector3 position;
    public Vector3 localScale = new(1, 1, 1);
    Transform myParent;
    List<Transform> myChildren = new();

    public int childCount => myChildren.Count;
    public Transform GetChild(int index) => myChildren[index];

    public void SetParent(Transform parent)
    {
        myParent?.myChildren.Remove(this);
        myParent = parent;
        parent?.myChildren.Add(this);
    }
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
}

public class Collider2D : Component
{
    public int touchingLayers;
    public bool IsTouchingLayers(LayerMask mask) => (touchingLayers & mask.value) != 0;
}

public class Animator : Component
{
    public Dictionary<string, bool> bools = new();
    public List<string> triggers = new();
    public void SetBool(string name, bool value) => bools[name] = value;
    public void SetTrigger(string name) => triggers.Add(name);
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
    public bool enabled = true;
}

public class Sprite { }

public class AudioClip { }

public class AudioSource
{
    public static (AudioClip clip, Vector3 position) played;
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => played = (clip, position);
}

public class Camera : Component
{
    public static Camera main = new GameObject().AddComponent<Camera>();
}

public record struct Vector2(float x, float y);
public record struct Vector3(float x, float y, float z);
public record struct LayerMask(int value);

public struct Quaternion
{
    public static Quaternion identity;
}

public enum KeyCode
{
    A, D, W, S, LeftArrow, RightArrow, UpArrow, DownArrow
}

public static class Mathf
{
    public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
    public static float Sign(float f) => f >= 0 ? 1 : -1;
    public static float Abs(float f) => Math.Abs(f);
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Input
{
    public static HashSet<KeyCode> held = new();
    public static bool GetKey(KeyCode key) => held.Contains(key);
}

public static class Application
{
    public static bool quitAsked;
    public static void Quit() => quitAsked = true;
}
