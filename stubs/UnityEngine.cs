// Stand-in for the Unity engine, which cannot be had here. It holds only the members that the scripts in
// src/ and the example call, and does what the scripts rely on; it is not Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<RectTransform>();
            SceneManager.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes: unlike Unity, no OnEnable or OnDisable runs here; Start waits for
        /// the next RunFrame.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Active objects only: this one, then its children in hierarchy order.
        public T[] GetComponentsInChildren<T>() => !activeInHierarchy ? new T[0]
            : components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal List<Transform> children = new();
        internal Transform parent;
        public int GetSiblingIndex() => parent.children.IndexOf(this);

        /// <summary>
        /// Unlike Unity, the old parent's child list keeps this transform, and a null parent is not
        /// accepted.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent = newParent;
            newParent.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector3 eulerAngles;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        /// <summary>
        /// The delay is rounded to frames of 1/60 s, not Unity's game time; due calls run at the
        /// end of RunFrame.
        /// </summary>
        public void Invoke(string methodName, float time) => SceneManager.invokes.Add((SceneManager.frame + (int)Math.Round(time * 60), this, methodName));
        public static void print(object message) => Debug.Log(message);

        internal void Call(string methodName) => GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class Camera : Component
    {
        /// <summary>
        /// Unlike Unity, which gives the first enabled camera tagged MainCamera or null, this gives
        /// the first Camera made and throws when there is none.
        /// </summary>
        public static Camera main => SceneManager.objects.Select(o => o.GetComponent<Camera>()).First(camera => camera != null);
    }

    public class Animator : Component
    {
        /// <summary>
        /// Only logs; unlike Unity, no animation state changes.
        /// </summary>
        public void SetBool(string parameter, bool value) => Debug.Log(name + " Animator: " + parameter + " = " + value);
    }

    public class Sprite
    {
        public string name;
    }

    public record struct Color(float r, float g, float b)
    {
        public static Color black => new Color(0, 0, 0);
        public static Color white => new Color(1, 1, 1);
    }

    public record struct Vector3(float x, float y, float z = 0);

    public record struct Vector2(float x, float y)
    {
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public void Normalize()
        {
            float length = (float)Math.Sqrt(x * x + y * y);
            this = length > 1e-5f ? new Vector2(x / length, y / length) : new Vector2(0, 0);
        }
    }

    public enum TouchPhase { Began, Ended }

    public record struct Touch(TouchPhase phase, Vector2 position);

    // The host sets the player's input for one frame.
    public static class Input
    {
        public static bool mouseButtonDown, mouseButtonUp;
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        public static bool GetMouseButtonDown(int button) => mouseButtonDown;
        public static bool GetMouseButtonUp(int button) => mouseButtonUp;
        public static Touch GetTouch(int index) => touches[index];
    }

    // Kept while the program runs, across scene loads.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new();
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Random
    {
        static System.Random random = new();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Prints the address instead of opening it, as Unity would.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public UnityEvent onClick = new();
        public Image image => GetComponent<Image>();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    // A click reaches a button only while it is shown and clickable.
    public static class EventSystem
    {
        public static void Click(Button button)
        {
            if (button.gameObject.activeInHierarchy && button.interactable)
            {
                button.onClick.Invoke();
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // The loaded scene's objects, in the order they were made, and its frames of 1/60 s.
    public static class SceneManager
    {
        internal static List<GameObject> objects = new();
        internal static List<(int due, MonoBehaviour behaviour, string methodName)> invokes = new();
        internal static int frame;

        // Unloads the scene; the host then makes the new one. PlayerPrefs stay.
        public static void LoadScene()
        {
            objects.Clear();
            invokes.Clear();
        }

        public static void RunFrame()
        {
            frame++;
            List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && b.gameObject.activeInHierarchy))
            {
                behaviour.Call("Update");
            }
            foreach (var invoke in invokes.Where(i => i.due <= frame).ToList())
            {
                invokes.Remove(invoke);
                invoke.behaviour.Call(invoke.methodName);
            }
            Input.mouseButtonDown = Input.mouseButtonUp = false;
            Input.touches = new Touch[0];
        }
    }
}
